/*
 * A mode-selection screen: on a mouse press over a collider, it plays a click and loads the scene
 * that matches the collider's tag. Escape returns to the menu.
 */
using UnityEngine;

public class Selection : MonoBehaviour {
	
	public GameObject Clasic;
	public GameObject Arcad;
	
	RaycastHit hit; 
	
	public AudioClip clicked;
	// Use this for initialization
	void Start () {
		// Keeps the device screen from dimming while this screen is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown (KeyCode.Escape)) {

			Application.LoadLevel ("menu");
		}
		
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
		{
			 if (Input.GetMouseButtonDown(0)) 
			{
				// The click sound plays for any collider hit, tagged or not.
				audio.PlayOneShot(clicked);
			
				if(hit.collider.tag =="arcad")
				{
					
					
					Debug.Log("Arcad Clicked");
					Application.LoadLevel("First");
					iTween.ScaleFrom(Arcad,new Vector2(1,0),2);
				}
				
				if(hit.collider.tag =="clasic")
				{
					Debug.Log("Clasic Clicked");
					
					Application.LoadLevel("Clasic");
					iTween.ScaleFrom(Arcad,new Vector3(0,0,3),2);
					
				}
				 if(hit.collider.tag =="soundpaly")
			{
				
				
				
			}
			
			if(hit.collider.tag =="soundstop")
			{
				
				
				
				print("play");
			}
				
			}
		}
	}
}
