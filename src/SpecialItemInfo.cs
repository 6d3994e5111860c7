/*
 * Serialized list of a special item's named features, searched by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class SpecialItemInfo 
{
	[SerializeField]
	public List<SpecialItemFeature> features = new List<SpecialItemFeature> ();
}
