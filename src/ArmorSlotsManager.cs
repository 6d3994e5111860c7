/*
 * Shows how many armor slots under this object are unlocked, based on the SlotsCount feature of
 * worn armor. A running openCount rises when Equpment reports an item created or worn, and falls
 * when one is taken off or dropped. Each change repaints every child slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorSlotsManager : MonoBehaviour 
{
	protected Player playerInfo;

	[SerializeField]
	private Sprite unlockedItemSprite;

	[SerializeField]
	private Sprite lockedItemSprite;

	private int openCount;

	protected Player PlayerInfo 
	{
		get 
		{
			if(playerInfo == null)
			{
				playerInfo = FindObjectOfType<Player> ();
			}

			return playerInfo;
		}
	}

	/// <summary>
	/// Child order decides which slots unlock. With count 3, children 0 to 2 are unlocked and child
	/// 3 onward is locked. Each child needs Image and EqupmentFrame components. Locked slots also
	/// drop their item and have their frame disabled.
	/// </summary>
	private void SetUnlockedCount(int count)
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			Transform item = transform.GetChild (i);

			Image imageComp = item.GetComponent<Image> ();

			bool isItemUnlocked = i < count;

			imageComp.sprite = isItemUnlocked ? unlockedItemSprite : lockedItemSprite;

			EqupmentFrame frame = item.GetComponent<EqupmentFrame> ();

			if(!isItemUnlocked)
			{
				frame.RemoveItem ();
			}

			frame.enabled = isItemUnlocked;
		}
	}

	private void OnEnable()
	{
		// Repaints from the stored count before subscribing, so the slots match openCount as soon
		// as the object is enabled again.
		SetUnlockedCount (openCount);

		Singleton<Equpment>.Instance.OnCreateItem += OnItemWearedHandler;
		Singleton<Equpment>.Instance.OnWearItem += OnItemWearedHandler;

		Singleton<Equpment>.Instance.OnTakeOffItem += OnItemUnwearedHandler;
		Singleton<Equpment>.Instance.OnDropItem += OnItemUnwearedHandler;
	}

	private void OnDisable()
	{
		Singleton<Equpment>.Instance.OnCreateItem -= OnItemWearedHandler;
		Singleton<Equpment>.Instance.OnWearItem -= OnItemWearedHandler;

		Singleton<Equpment>.Instance.OnTakeOffItem -= OnItemUnwearedHandler;
		Singleton<Equpment>.Instance.OnDropItem -= OnItemUnwearedHandler;
	}

	private void OnItemWearedHandler(IconItem item)
	{
		ArmorItem armorItem = item.Item as ArmorItem;

		if(armorItem == null)
		{
			return;
		}

		ArmorFeature feature = armorItem.Features.Find (x => x.Type == ArmorFeature.TYPE.SlotsCount);

		if(feature == null)
		{
			return;
		}

		// Power adds up across worn items. For example, two items with Power 2 open four slots.
		openCount += feature.Power;

		SetUnlockedCount (openCount);
	}


	private void OnItemUnwearedHandler(IconItem item)
	{
		ArmorItem armorItem = item.Item as ArmorItem;

		if(armorItem == null)
		{
			return;
		}

		ArmorFeature feature = armorItem.Features.Find (x => x.Type == ArmorFeature.TYPE.SlotsCount);

		if(feature == null)
		{
			return;
		}

		// Mirrors the addition in OnItemWearedHandler, so the count goes back to its earlier
		// value.
		openCount -= feature.Power;

		SetUnlockedCount (openCount);
	}
}
