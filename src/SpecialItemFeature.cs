/*
 * A named numeric feature of a special item, looked up by featureName.
 */
using UnityEngine;
using System;

[Serializable]
public class SpecialItemFeature 
{
	[SerializeField]
	public string featureName;

	[SerializeField]
	public float featureValue;
}
