/*
 * Sends each special item that Equpment creates or wears to the first free child
 * SpecialItemHolder, in child order. If every holder is taken, it logs an error instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialItemHoldersManager : MonoBehaviour 
{
	private List<SpecialItemHolder> holders = new List<SpecialItemHolder>();

	private void OnEnable()
	{
		// Rebuilt on every enable, so the list matches the holders under this object at that
		// moment.
		holders.Clear ();

		holders.AddRange (GetComponentsInChildren<SpecialItemHolder>());

		Singleton<Equpment>.Instance.OnCreateItem += OnItemWearedHandler;
		Singleton<Equpment>.Instance.OnWearItem += OnItemWearedHandler;
	}

	private void OnDisable()
	{
		Singleton<Equpment>.Instance.OnCreateItem -= OnItemWearedHandler;
		Singleton<Equpment>.Instance.OnWearItem -= OnItemWearedHandler;
	}

	private SpecialItemHolder GetFreeItemHolder()
	{
		return holders.Find (x => x.IsFree);
	}

	private void OnItemWearedHandler(IconItem item)
	{
		// Null icons and non-special items are ignored here.
		if(item == null || !(item.Item is SpecialItem))
		{
			return;
		}

		SpecialItemHolder holder = GetFreeItemHolder ();

		if(holder == null)
		{
			Debug.LogError ("No free special item slot");
			return;
		}

		holder.WearItem (item);
	}
}
