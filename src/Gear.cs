using UnityEngine;

public class Gear : MonoBehaviour {

	[SerializeField]
	float speed = 1f;
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(Vector3.forward, speed * Time.unscaledDeltaTime);
	}
}
