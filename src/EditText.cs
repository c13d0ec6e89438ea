/*
 * A name-entry screen: it draws an editable text field and writes its contents to PlayerPrefs
 * under "playername" on every GUI pass. When the mouse is released over the next or back object,
 * found by a raycast from the pointer, it plays a clip and loads another scene.
 */
using UnityEngine;

public class EditText : MonoBehaviour
{
   public string stringToEdit = "Player Name"; 
	public TextMesh name;
	public GameObject Nextbutton;
	public GameObject backButton;
	
	RaycastHit hit; 
	public Ray myRay;
	
	public AudioClip adio;
	// Use this for initialization
	void Start ()
	{
		AdsTest._ShowAdmobInterstitial();
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (Input.GetKeyDown (KeyCode.Escape)) {

			Application.LoadLevel ("menu");
		}
		
		 myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		 if(Physics.Raycast(myRay, out hit))
		  {
		 	// This is checked only after a hit, so a release over empty space does nothing.
		 	if(Input.GetMouseButtonUp(0))
		  	{
			  buttonFunctions(hit);

			 }
		 } 
		
		
		
				
			

	}
	
	void buttonFunctions(RaycastHit mhit)
	{
		
		
		if(mhit.collider.gameObject == Nextbutton)
		{
			
			audio.PlayOneShot(adio);
				Application.LoadLevel("Level Selection");
			
		} 
		
		if(mhit.collider.gameObject == backButton)
		{
			
			audio.PlayOneShot(adio);
				Application.LoadLevel("menu");
			
		}
		
	}
	
	void OnGUI()
	{
		GUIStyle _style = new GUIStyle();
		_style.fontSize = 25;
		
	
		stringToEdit = GUI.TextField(new Rect(Screen.width*0.34f, Screen.height*0.44f, 270f, 45f), stringToEdit, _style);
		
		// Saving on every OnGUI call keeps the stored name current without a separate confirm
		// step.
		PlayerPrefs.SetString("playername",stringToEdit);
	
	}
}
