/*
 * Main menu: ads are set up in Awake before Start shows an interstitial. Each mouse press over a
 * tagged collider plays a click and then loads the name-entry scene, quits, or opens an external
 * web page.
 */
using UnityEngine;

public class menu : MonoBehaviour {
	
	
	public GameObject play;
	public GameObject exit;
	public GameObject MoreButton;
	
	
	RaycastHit hit; 
	
	public AudioClip clicked;
	
	// Use this for initialization
	void Awake()
	{
		
		// Awake runs before Start, so this setup comes before the interstitial request in Start.
		AdsTest.InitializAds();
	}
	void Start () 
	{
		AdsTest._ShowLeadboltInterstitial();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () 
	
	{
		// Escape shows an interstitial here rather than leaving the scene.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			AdsTest._ShowLeadboltInterstitial();
		}
		
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
		{
			 if (Input.GetMouseButtonDown(0)) 
			{
				
				audio.PlayOneShot(clicked);
			
				if(hit.collider.tag =="play")
				{
					Debug.Log("Play Clicked");
					
					
					Application.LoadLevel("playername");
				}
				
				if(hit.collider.tag =="exit")
				{
					Debug.Log("Exit Clicked");
					AdsTest._ShowLeadboltInterstitial();
					Application.Quit();
					
				}
				
				if(hit.collider.tag =="more")
				{
					Debug.Log("More Clicked");
					Application.OpenURL("https://play.google.com/store/apps/developer?id=EvvoRa");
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
