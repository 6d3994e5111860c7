/*
 * Shows a detector reading as jittered, smoothed text. When a special item is created, it listens
 * to the level event of each ZoneDetector in that item whose type matches listeningType. A
 * coroutine then, every frame, eases the shown value toward the last level, adds a random offset
 * and prints the result with one decimal.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DetectorText : MonoBehaviour, IOnSpecialItemCreateHandler
{
	private ZoneDetector currentDetector;

	private float currentValue;
	private float currentRandom;

	private float displayValue;

	private Text text;

	public Text Text
	{
		get
		{
			if (text == null)
			{
				text = GetComponent<Text>();
			}

			return text;
		}
	}

	[Range(0, 1.0f)]
	[SerializeField]
	private float randomnessChance = 0.8f;

	[SerializeField]
	private float fluctuation = 5;

	[SerializeField]
	private float valueChangeSpeed = 10.0f;

	[SerializeField]
	private DamageInfo.DamageType listeningType = DamageInfo.DamageType.Radiation;

	private void OnEnable()
	{
		currentValue = 0;
		StartCoroutine(UpdateText());
	}

	private void OnDestroy()
	{
		if(currentDetector == null)
		{
			return;
		}

		currentDetector.OnLevelChanged.RemoveListener(OnValueChanged);
	}

	/// <summary>
	/// currentDetector keeps the last matching detector, and OnDestroy unsubscribes only that one.
	/// </summary>
	public void OnItemCreated(SpecialItemHolder holder)
	{
		GameObject item = holder.CurrentItem;

		ZoneDetector[] detectors = item.GetComponentsInChildren<ZoneDetector>();

		foreach(ZoneDetector detector in detectors)
		{
			if(detector.SearchingType != listeningType)
			{
				continue;
			}

			detector.OnLevelChanged.AddListener(OnValueChanged);
			currentDetector = detector;
		}
	}

	private void OnValueChanged(float newValue)
	{
		currentValue = newValue;
	}

	private IEnumerator UpdateText()
	{
		while(true)
		{
			displayValue = Mathf.Lerp(displayValue, currentValue, valueChangeSpeed * Time.deltaTime);

			// With randomnessChance 0.8, about one frame in five picks a new offset within plus or
			// minus half of fluctuation, for example ±2.5 for a fluctuation of 5. Other frames
			// reuse the previous offset.
			if(Random.Range(0, 1.0f) > randomnessChance)
			{
				currentRandom = Random.Range(-fluctuation * 0.5f, fluctuation * 0.5f);
			}

			float shownValue = displayValue + currentRandom;

			// The offset can push the reading below zero, which is shown as 0.0.
			if(shownValue < 0)
			{
				shownValue = 0;
			}

			Text.text = shownValue.ToString("0.0");

			yield return null;
		}
	}
}
