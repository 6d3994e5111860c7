/*
 * One slot that spawns a worn special item as a child of the player camera. WearItem records the
 * inventory icon as the template and replaces any previously spawned object with a fresh one from
 * ObjectManager. It then initializes that object's canvas and every IInitializableSpecialItem on
 * it. When Equpment reports that same icon taken off or dropped, the spawned object is destroyed,
 * onItemTakeOff fires and the template is cleared.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpecialItemHolder : MonoBehaviour 
{
	private IconItem itemTemplate;

	public IconItem ItemTemplate 
	{
		get 
		{
			return itemTemplate;
		}
	}

	[SerializeField]
	private UnityEvent onItemWeared;

	public UnityEvent OnItemWeared
	{
		get
		{
			return onItemWeared;
		}
	}

	[SerializeField]
	private UnityEvent onItemTakeOff;

	public UnityEvent OnItemTakeOff
	{
		get
		{
			return onItemTakeOff;
		}
	}

	private GameObject currentItem;

	public GameObject CurrentItem
	{
		get
		{
			return currentItem;
		}
	}

	public bool IsFree
	{
		get
		{
			return CurrentItem == null;
		}
	}

	private FPCamera playerCamera;

	private FPCamera PlayerCamera
	{
		get
		{
			if(playerCamera == null)
			{
				playerCamera = FindObjectOfType<FPCamera> ();
			}

			return playerCamera;
		}
	}

	private void OnEnable()
	{
		Singleton<Equpment>.Instance.OnTakeOffItem += OnTakeOffItem;
		Singleton<Equpment>.Instance.OnDropItem += OnTakeOffItem;
	}

	private void OnDisable()
	{
		Singleton<Equpment>.Instance.OnTakeOffItem -= OnTakeOffItem;
		Singleton<Equpment>.Instance.OnDropItem -= OnTakeOffItem;
	}

	private void OnTakeOffItem(IconItem item)
	{
		SpecialItem specialItem =  item.Item as SpecialItem;

		// Ignores events for icons other than the one this holder wears.
		if(specialItem == null || item != itemTemplate)
		{
			return;
		}

		if(currentItem)
		{
			Destroy (currentItem);
			onItemTakeOff.Invoke ();
		}

		itemTemplate = null;
	}

	public void WearItem(IconItem item)
	{
		SpecialItem specialItem = item.Item as SpecialItem;

		if(specialItem == null)
		{
			return;
		}

		itemTemplate = item;

		if(currentItem)
		{
			Destroy(currentItem);
		}

		// onItemWeared fires before the new object is spawned.
		onItemWeared.Invoke ();

		currentItem = ObjectManager.Instance.GetObject (specialItem.PrefabPath);

		// A zeroed local pose places the item exactly at the camera.
		currentItem.transform.SetParent (PlayerCamera.transform);
		currentItem.transform.localPosition = Vector3.zero;
		currentItem.transform.localRotation = Quaternion.identity;

		SpecialItemCanvas canvas = currentItem.GetComponentInChildren<SpecialItemCanvas> ();

		// The canvas is initialized before the other initializables, so its create handlers run
		// first.
		if(canvas)
		{
			canvas.Init (this);
		}

		IInitializableSpecialItem[] initables = currentItem.GetComponentsInChildren<IInitializableSpecialItem> ();
		for (int i = 0; i < initables.Length; i++)
		{
			initables [i].Init (this);
		}
	}
}
