using UnityEngine;

public class CreateRoad : MonoBehaviour {
	
	public GameObject raod;
	public GameObject car;
	public float carpos;
	public float newpos=0.71f;
	public float creatpos=6.62f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		carpos=car.transform.position.y;
		
		// A road piece spawns once the car's y reaches newpos. Each spawn raises the
		// trigger by 0.71 and the spawn height by 6.62.
		if(carpos>=newpos)
		{
			//create object
			Instantiate(raod,new Vector2(0,creatpos),Quaternion.identity);
			newpos+=0.71f;
			creatpos+=6.62f;
			
		}
	}
}
