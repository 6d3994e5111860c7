/*
 * Measures how strongly an item sits inside damage zones of one type. Entering a trigger adds that
 * zone's Value to level, and leaving subtracts it. Zones weaker than the threshold read in Init
 * are ignored. Every change reports level to each AmountChangeEvent, scaled against maxLevel, and
 * reports the raw level to onLevelChanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZoneDetector : MonoBehaviour, IInitializableSpecialItem 
{
	private SpecialItem item;

	[SerializeField]
	private FloatEvent onLevelChanged;

	public FloatEvent OnLevelChanged
	{
		get
		{
			return onLevelChanged;
		}
	}

	private float threshold;

	[SerializeField]
	private List<AmountChangeEvent> onChanged;

	private float level;

	[SerializeField]
	private float maxLevel = 100.0f;

	[SerializeField]
	private DamageInfo.DamageType searchingType = DamageInfo.DamageType.Radiation;

	public DamageInfo.DamageType SearchingType
	{
		get
		{
			return searchingType;
		}
	}

	private List<Collider> foundObjects = new List<Collider>();

	private List<DamageZone> foundZones = new List<DamageZone>();

	void Start () 
	{
		UpdateEvents ();
	}
	
	private void OnEnable()
	{
		// Level restarts at zero on each enable, and listeners are not told of the reset here.
		level = 0;
	}

	public void OnTriggerEnter(Collider other)
	{
		UpdateLevel (other, true);
	}

	private void UpdateLevel(Collider other, bool add)
	{
		foundZones.Clear ();

		// Only the first DamageZone of the searched type on the collider counts.
		other.GetComponents<DamageZone> (foundZones);

		DamageZone zone = foundZones.Find (x => x.DamageType == searchingType);

		if(zone == null)
		{
			return;
		}

		// For example, a threshold of 10 ignores a zone with Value 8 on both entry and exit, so
		// adds and subtracts stay balanced.
		if(zone.Value < threshold)
		{
			return;
		}

		if (add)
		{
			// Overlapping zones stack: being inside zones of 20 and 30 gives a level of 50.
			level += zone.Value;
		}
		else
		{
			level -= zone.Value;
		}

		UpdateEvents ();
	}

	private void UpdateEvents()
	{
		for (int i = 0; i < onChanged.Count; i++)
		{
			onChanged[i].Invoke(level, maxLevel);
		}

		onLevelChanged.Invoke(level);
	}

	public void OnTriggerExit(Collider other)
	{
		UpdateLevel (other, false);
	}

	private string GetFeatureName(int index)
	{
		return ItemProperties.Description.Id.Names[index];
	}

	public void Init(SpecialItemHolder holder)
	{
		item = holder.ItemTemplate.Item as SpecialItem;

		// The threshold comes from the feature named by the description name at the given index.
		// Other damage types keep a threshold of 0.
		if(searchingType == DamageInfo.DamageType.Radiation)
		{
			threshold = item.Infos.features.Find (x => x.featureName == GetFeatureName(9)).featureValue;
		}
		else if(searchingType == DamageInfo.DamageType.Chemical)
		{
			threshold = item.Infos.features.Find (x => x.featureName == GetFeatureName(6)).featureValue;
		}
		else if(searchingType == DamageInfo.DamageType.Heat)
		{
			threshold = item.Infos.features.Find (x => x.featureName == GetFeatureName(7)).featureValue;
		}
	}
}
