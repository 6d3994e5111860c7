/*
 * Maps a current amount onto the minValue to maxValue range and passes the result to a serialized
 * float event.
 */
using UnityEngine;
using System;

[Serializable]
public class AmountChangeEvent 
{
	[SerializeField]
	private float minValue;

	[SerializeField]
	private float maxValue = 100;

	[SerializeField]
	private FloatEvent onChanged;

	public void Invoke (float currentAmount, float maxAmount)
	{
		float clampedAmount = Mathf.Clamp (currentAmount, 0, maxAmount);

		// Example: 50 of max 200 gives t 0.25, so the default 0 to 100 range sends 25.
		float t = clampedAmount / maxAmount;

		onChanged.Invoke(Mathf.Lerp(minValue, maxValue, t));
	}
}
