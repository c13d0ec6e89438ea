using UnityEngine;

public class TimeMonitering : MonoBehaviour {
	
	
	public GUIText timeText;
	
	
	public GameObject fuel;
	
	public static int currentTime;
	
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("ReduceTime",1,1);
		
	}
	
	
	void ReduceTime()
	{
		// The countdown lives in the text itself, so the text must always parse as an integer.
		currentTime = int.Parse(timeText.text) -1;
		timeText.text= currentTime.ToString();
		
		if(currentTime == 0)
		{
			print("TimeOver");
			// At zero the text component is destroyed and the level is loaded again.
			Destroy(timeText);
			Reload();
			
		
		}
	}
	
	void Reload()
	{
		Application.LoadLevel(Application.loadedLevel);
		
	}
}
