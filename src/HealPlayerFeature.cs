/*
 * Heals the player every frame at amountPerSecond scaled by frame time, through the first
 * FPPlayerDamageHandler found, which is then cached. Init can replace the rate with the value of
 * the item's "heal" feature. If the item or the feature is missing, the serialized default stays.
 */
using UnityEngine;

public class HealPlayerFeature : MonoBehaviour, IInitializableSpecialItem 
{
	private FPPlayerDamageHandler playerDamageHandler;

	private FPPlayerDamageHandler PlayerDamageHandler 
	{
		get 
		{
			if(playerDamageHandler == null)
			{
				playerDamageHandler = FindObjectOfType<FPPlayerDamageHandler> ();
			}

			return playerDamageHandler;
		}
	}

	[SerializeField]
	private float amountPerSecond = 1.0f;

	public float AmountPerSecond
	{
		get 
		{
			return amountPerSecond;
		}
	}

	void Update()
	{
		PlayerDamageHandler.Heal (amountPerSecond * Time.deltaTime);
	}

	public void Init(SpecialItemHolder holder)
	{
		SpecialItem item = holder.ItemTemplate.Item as SpecialItem;

		if (item != null) 
		{
			SpecialItemFeature feature = item.Infos.features.Find (x => x.featureName == "heal");

			if (feature != null) 
			{
				amountPerSecond = feature.featureValue;
			}
		}
	}
}
