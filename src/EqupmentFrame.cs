/*
 * Equipment slot that records the icon placed in it and a Full flag. RemoveItem asks Equpment to
 * remove that icon.
 */
using UnityEngine;

public class EqupmentFrame : MonoBehaviour
{
	[SerializeField]
	protected WearTypes wearType;

	public bool Full
	{
		get;
		protected set;
	}

	public WearTypes WearType
	{
		get
		{
			return wearType;
		}
	}

	public IconItem IconItem
	{
		get;
		protected set;
	}

	public virtual void SetIcon(IconItem item)
	{
		IconItem = item;
		Full = true;
	}

	public void RemoveItem()
	{
		if (!Full)
		{
			return;
		}

		// Captured first, so the callback passes this exact icon to Inventory.
		IconItem itemToRemove = IconItem;

		Singleton<Equpment>.Instance.RemoveItem(itemToRemove, () =>
		{
			Inventory.Instance.UpdateIconPosition(itemToRemove);
		});
	}

	public virtual void RemoveIcon()
	{
		IconItem = null;
		Full = false;
	}
}
