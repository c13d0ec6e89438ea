using UnityEngine;

public class EanimyCarMove1 : MonoBehaviour {
	public float speed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves downward at speed units per second, scaled by frame time.
		transform.position =transform.position +Vector3.down*speed*Time.deltaTime;
	}
}
