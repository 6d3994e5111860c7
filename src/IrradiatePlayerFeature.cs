/*
 * Irradiates the player every frame at amountPerSecond times frame time, through a cached
 * RadiationHandler. Init can replace the rate with the value of the item's "radiation" feature. If
 * the item or the feature is missing, the serialized default stays.
 */
using UnityEngine;

public class IrradiatePlayerFeature : MonoBehaviour, IInitializableSpecialItem
{
	private RadiationHandler radiationHandler;

	private RadiationHandler RadiationHandler 
	{
		get 
		{
			if(radiationHandler == null)
			{
				radiationHandler = FindObjectOfType<RadiationHandler> ();
			}

			return radiationHandler;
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
		RadiationHandler.Irradiate (amountPerSecond * Time.deltaTime);
	}

	public void Init(SpecialItemHolder holder)
	{
		SpecialItem item = holder.ItemTemplate.Item as SpecialItem;

		if (item != null) 
		{
			SpecialItemFeature feature = item.Infos.features.Find (x => x.featureName == "radiation");

			if (feature != null) 
			{
				amountPerSecond = feature.featureValue;
			}
		}
	}
}
