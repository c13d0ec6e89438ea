using UnityEngine;

public class Thremovement : MonoBehaviour {
	// Use this for initialization
	
    void Start () 
	{
		
		
		 // Sets the shared speed to 5, which both the car and the camera read every frame.
		 PlayerPrefs.SetFloat("speedpref", 5.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Translate(Vector2.up * PlayerPrefs.GetFloat("speedpref") 
			 * Time.deltaTime);
	}
}
