using UnityEngine;

public class EanimyCarMove : MonoBehaviour {
	
	public float speed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves upward at speed units per second, scaled by frame time.
		transform.position =transform.position +Vector3.up*speed*Time.deltaTime;
	}
}
