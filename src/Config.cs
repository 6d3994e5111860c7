using UnityEngine;

public static class Config
{
	/// <summary>
	/// Static rather than const, so it can be switched at run time.
	/// </summary>
	public static bool endlessFlashlight = false;

	public const int maxIconSizeX = 8;//  Максимальный размер иконки по оси X. 8 - количество слотов для брони
	public const int maxThrowPower = 1;//  Максимальная сила броска, при использовании которой расход полоски выносливости будет минимальным
	public const int minThrowPower = 1;//  Минимальная сила броска. При меньшей силе (например зажата кнопка мыши на долю секунды), расход будет так же минимальным.

	public const int minRunEnergy = 20;//  Сколько нужно выносливости, чтобы бежать
	public const int flashlightTime = 100;//  Сколько времени можно пользоваться фонариком (в секундах) до разрядки батарейки
	public const int flashlightBlinkCount = 15;//  Сколько раз моргнет фонарик, прежде чем потухнет
	public const int itemViewDistance = 2;//  Дистанция, с которой можно подбирать, двигать, рассматривать предметы
	public const int crosshairViewDistance = 200;//  Дистанция, с которой видно прицел
	public const int maxNPCWeight = 100;//  Максимальный вес, который может взять на плечи нпс. Спираль за 42 например, всегда весит 100 - нпс отказывается ее поднимать
	/// <summary>
	/// maxWeight limits a single item and overloadWeight the total. An item of weight 70 can be
	/// lifted, and carrying more than 80 in all starts overload.
	/// </summary>
	public const int maxWeight = 70;//  Максимальный вес, который может взять на плечи игрок. Если прибор весит больше этого значения - игрок отказывается его поднимать.
	public const int overloadWeight = 80;//  Перегруз. Если суммарный вес переносимых предметов будет больше, то начнется затухание
	public const int overloadEnergyDelta = 1;//  Потеря стамины за 0,2 секунду, если суммарный вес переносимых предметов будет больше порога перегруза
	public const int energyKit = 2;

	//  Получение строки с именем патрона для краткого отображения в виде иконки или для читавых названий патронов
	public static string GetAmmoName(CALIBER caliber)
	{
		switch (caliber)
		{
		case CALIBER._0x223:
			return ".223";
		case CALIBER._0x45:
			return ".45";
		case CALIBER._12x76:
			return "12x76";
		case CALIBER._12x7x99:
			return "12,7x99";
		case CALIBER._12x70:
			return "12x70";
		case CALIBER._5x45x39:
			return "5,45x39";
		case CALIBER._5x56x45:
			return "5,56x45";
		case CALIBER._5x7x28:
			return "5,7x28";
		case CALIBER._7x62x51:
			return "7,62x51";
		case CALIBER._7x62x54:
			return "7,62x54";
		case CALIBER._7x62x39:
			return "7,62x39";
		case CALIBER._9x21:
			return "9x21";
		case CALIBER._9x18:
			return "9x18";
		case CALIBER._9x19:
			return "9x19";
		case CALIBER._9x39:
			return "9x39";
		}

		// Unknown calibers log an error and return an empty string, so callers get no label rather
		// than an exception.
		Debug.LogError("Unknown caliber: " + caliber);
		return string.Empty;
	}
}
