/*
 * Starting one second after load and every 5.5 seconds after that, spawns one of two prefabs at a
 * random x between -2.6 and 2.6 and a fixed height of 10.
 */
using UnityEngine;

public class EanimyCars : MonoBehaviour {
	
	
	public GameObject prefab1;
	public GameObject prefab2;
	
	
	GameObject obj1;
	GameObject obj2;
	GameObject obj3;
	
	public int platform;
	// Use this for initialization
	void Start () {
		
		InvokeRepeating("CreateObstacle",1,5.5f);
		
		
	}
	
	void CreateObstacle()
	{
		
		// Integer Random.Range excludes its upper bound, so platform is 1 or 2, each equally
		// likely.
		platform= Random.Range(1,3);
		float spawnY = 10;
		float spawnX= Random.Range(-2.6f,2.6f);
		switch(platform)
		{
			case 1:
				
				obj1= Instantiate(prefab1,new Vector3(spawnX,spawnY,0),Quaternion.identity) as GameObject;
				
				
				spawnY=spawnY+50;
				
				
				break;
				
			case 2:
				
				obj2= Instantiate(prefab2,new Vector3(spawnX,spawnY,0),Quaternion.identity) as GameObject;
				
				
				
				spawnY=spawnY+50;
				
				
				break;
				
				
			
		}
		
	}
	
}
