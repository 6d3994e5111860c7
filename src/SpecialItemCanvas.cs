/*
 * Canvas that comes with a worn special item. Init detaches it to the scene root at the origin,
 * keeps it across scene loads and passes the holder to every child create handler. The canvas
 * destroys itself when the item is taken off.
 */
using UnityEngine;

public class SpecialItemCanvas : MonoBehaviour 
{
	private SpecialItemHolder holder;

	private void OnTakeOff()
	{
		Destroy (gameObject);

		if(holder)
		{
			holder.OnItemTakeOff.RemoveListener (OnTakeOff);
		}
	}

	public void Init(SpecialItemHolder holder)
	{
		this.holder = holder;
		holder.OnItemTakeOff.AddListener (OnTakeOff);

		transform.SetParent (null);

		DontDestroyOnLoad (gameObject);

		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;

		IOnSpecialItemCreateHandler[] objects = GetComponentsInChildren<IOnSpecialItemCreateHandler> ();

		for (int i = 0; i < objects.Length; i++)
		{
			objects [i].OnItemCreated (holder);
		}
	}
}
