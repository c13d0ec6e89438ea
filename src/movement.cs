/*
 * Runs a vertical endless driving game. Each frame the car moves forward at the speed stored in
 * PlayerPrefs under "speedpref" and slides sideways with device tilt, kept within x of ±1.6.
 * Clicks are raycast against button colliders for pause, resume, menu, exit, restart and a boost
 * button that raises or lowers that stored speed. A road copy is spawned ahead whenever the car
 * passes trgtpos. A timed repeating call places obstacles ahead of the car, raises the score, and
 * records it and level unlocks in PlayerPrefs; any 2D collision loads the "Game Over" scene with
 * the result "Crash".
 */
using UnityEngine;
public class movement : MonoBehaviour {
	private RaycastHit hit;
	public float speed=1.5f;
	private float range = 10f;
	public GameObject car,road;
	/// <summary>
	/// trgtpos is the car y that triggers the next road copy, and creatpos is the y where that copy
	/// is placed; both move forward after each spawn.
	/// </summary>
	public float trgtpos,creatpos;
	public float carpos;
	public GameObject prefab1,prefab2,prefab3,prefab4,prefab5;
	/// <summary>
	/// When true, the next boost press adds speed; a press that does not add speed subtracts it and
	/// sets this back to true.
	/// </summary>
	bool boostReady=true;
	GameObject newRoad;
	float pref2pos,pref2pos2;
	bool pressed;

	public GameObject btnmenu,btnresume,btnexit,btnpause,btnrestart;
	public GameObject buttonrace;
	public GUIText scoreTxt;
	public int score;
	float aaa;
	public AudioClip clicked,Blast;
	AudioSource audioSource;
	public GameObject targetPosition;
	SpriteRenderer raceButtonRenderer;
	public Sprite raceSpritePressed,raceSpriteUnpressed;

	void Start(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		audioSource=gameObject.AddComponent<AudioSource>();
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		// SpawnObstaclesAndScore first runs 2 s after start, then every 10 s of scaled time, so a
		// pause with timeScale 0 also stops spawning and scoring.
		InvokeRepeating ("SpawnObstaclesAndScore", 2f,10f);
		btnexit.SetActive (false);
		btnmenu.SetActive (false);
		btnresume.SetActive (false);
		btnrestart.SetActive (false);
		// Seeds the stored speed from the inspector value, because Update reads the speed only
		// from PlayerPrefs.
		PlayerPrefs.SetFloat ("speedpref", speed);
		carpos = car.transform.position.y;
		PlayerPrefs.SetInt("score",0);
		raceButtonRenderer = buttonrace.GetComponent<SpriteRenderer> ();
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
		}
		//move the car forward when the game starts
		car.transform.Translate(Vector2.up*PlayerPrefs.GetFloat("speedpref")*Time.deltaTime);
		carpos=car.transform.position.y;//get the car`s position

		/**mobile movement - accelerometer**/
		car.transform.Translate(Input.acceleration.x*15*Time.deltaTime,0f,0f);//add delta time to translate
		// Setting the position from a Vector2 also sets z to 0, and y comes from carpos, read this
		// frame.
		if(car.transform.position.x>=1.6f)
		{
			car.transform.position=new Vector2(1.6f,carpos);
		}
		if(car.transform.position.x<=-1.6f)
		{
			car.transform.position=new Vector2(-1.6f,carpos);
		}
		/* end mobile movement*/
		if (Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			if (Input.GetMouseButtonDown (0)) {
				pressed=true;
				audio.PlayOneShot(clicked);
				if (hit.collider.gameObject == btnpause) {
					Debug.Log ("Pause clicked");
					print ("pausee");
					// A zero timeScale stops deltaTime-scaled movement and the repeating spawn
					// call until resume sets it back.
					Time.timeScale = 0;
					btnresume.SetActive (true);
					btnmenu.SetActive (true);
					btnexit.SetActive (true);
					btnrestart.SetActive (true);
				}
				if (hit.collider.gameObject == btnmenu) {
					Application.LoadLevel("menu");
					// Time.timeScale is global and persists across scene loads, so every
					// scene-changing button resets it to 1.
					Time.timeScale=1;
					Debug.Log ("Menu Clicked");
				}
				if (hit.collider.gameObject == btnresume) {
					Debug.Log ("Resume Clicked");
					Time.timeScale = 1;
					btnexit.SetActive (false);
					btnmenu.SetActive (false);
					btnresume.SetActive (false);
					btnrestart.SetActive (false);
				}
				if (hit.collider.gameObject == btnexit) {
					Time.timeScale=1;
					Debug.Log ("Exit Clicked");
					Application.LoadLevel ("menu");
				}
				if(hit.collider.gameObject == btnrestart)
				{
					Time.timeScale=1;
					Debug.Log ("Exit Clicked");
					Application.LoadLevel (Application.loadedLevel);	
				}
				if (hit.collider.gameObject == buttonrace) {
					raceButtonRenderer.sprite=raceSpritePressed;
					// Checks the inspector speed field, not the stored speed. With speed 1.5, a
					// first press raises the stored speed to 6.5, and a later press that does not
					// boost lowers it by 10.
					if(boostReady && speed<=7f)
					{
						PlayerPrefs.SetFloat ("speedpref", PlayerPrefs.GetFloat ("speedpref") + 5f);
						car.transform.Translate(Vector2.up*PlayerPrefs.GetFloat("speedpref")*Time.deltaTime);
						boostReady=false;
						PlayerPrefs.SetFloat ("carpospref",carpos=car.transform.position.y);
					}
					else
					{
						PlayerPrefs.SetFloat ("speedpref", PlayerPrefs.GetFloat ("speedpref")-10f );
						car.transform.Translate(Vector2.up*PlayerPrefs.GetFloat("speedpref")*Time.deltaTime);
						boostReady=true;
					}

				}

			}
			// A release anywhere over a collider resets the stored speed to exactly 7 and snaps
			// the car's y to targetPosition.
			if(Input.GetMouseButtonUp(0))
			{
				raceButtonRenderer.sprite = raceSpriteUnpressed;
				PlayerPrefs.SetFloat ("speedpref", 7f );
				car.transform.Translate(Vector2.up*PlayerPrefs.GetFloat("speedpref")*Time.deltaTime);
				boostReady=true;
				car.transform.position = new Vector2(car.transform.position.x,targetPosition.transform.position.y);
			}
		}

		// The arrow keys move the object holding this script, not the car, using the inspector
		// speed.
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			transform.position+=Vector3.left*speed*Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.RightArrow))
		{
			transform.position+=Vector3.right*speed*Time.deltaTime;
		}
		if(Input.GetKey(KeyCode.UpArrow))
		{
			transform.position+=Vector3.up*speed*Time.deltaTime;
		}
		if(Input.GetKey(KeyCode.DownArrow))
		{
			transform.position+=Vector3.down*speed*Time.deltaTime;
		}
		//respawn the road
		if(carpos>=trgtpos)
		{
			newRoad = Instantiate(road, new Vector2(0,creatpos),Quaternion.identity) as GameObject;
			trgtpos=trgtpos+15f;
			creatpos=creatpos+36f;
		}
	}//update()

	void SpawnObstaclesAndScore()
	{
		float randXpos = Random.Range(-1.8f,1.6f);
		float randYpos = Random.Range(-2.31f,2.31f);
		
		float randXpos1 = Random.Range(-1.8f,1.6f);
		float randYpos1 = Random.Range(-2.31f,2.31f);
		// Obstacles appear 30 to 80 units ahead of the car; prefab1 and prefab5 share a random x,
		// while prefab2 and prefab4 sit at fixed edge positions.
		Instantiate(prefab1,new Vector3(randXpos,car.transform.position.y+30f,0f),Quaternion.identity);
		Instantiate(prefab5,new Vector3(randXpos,car.transform.position.y+50f,0f),Quaternion.identity);
		Instantiate(prefab2,new Vector3(-1.82f,car.transform.position.y+50f,0f),Quaternion.identity);
		Instantiate(prefab4,new Vector3(1.73f,car.transform.position.y+70f,0f),Quaternion.identity);
		Instantiate(prefab3,new Vector3(randXpos1,car.transform.position.y+80f,0f),Quaternion.identity);
		int last = score;
		// The integer Range gives 50 to 99, so one call can cross at most one of the 500-apart
		// thresholds. For example, 980 plus 70 gives 1050, which crosses only 1000.
		score+=Random.Range(50,100);
		PlayerPrefs.SetInt("score",score);
		scoreTxt.text="$"+score.ToString();
		// Each threshold unlocks one level, on the call that crosses it.
		if (PlayerPrefs.GetInt("score")>=1000 && last<1000){
			PlayerPrefs.SetString("GameOver","LevelComplete");
			PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
		}
		if (PlayerPrefs.GetInt("score")>=1500 && last<1500){
			PlayerPrefs.SetString("GameOver","LevelComplete");
			PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
		}
		if (PlayerPrefs.GetInt("score")>=2000 && last<2000){
			PlayerPrefs.SetString("GameOver","LevelComplete");
			PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
		}
		print (score);
	}
	void OnCollisionEnter2D(Collision2D col){
				// Only a collider named "car" stops the current audio, but every collision goes on
				// to the crash handling.
				if(col.collider.name=="car"){
						audio.Stop();
				}
				Debug.Log ("Helow");
				print ("Detect");
				Time.timeScale = 1;
				PlayerPrefs.SetString ("GameOver", "Crash");
				audio.PlayOneShot(Blast);
				Application.LoadLevel ("Game Over");
		}
	
	void Spawn(){
		Vector3 randomPos = Random.insideUnitSphere * range;
		randomPos.z = -1f;
	}
}
