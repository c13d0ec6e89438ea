using UnityEngine;

public class carFollow : MonoBehaviour {
	
	public Transform target;
	  
	private Vector3 velocity = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if(target)
		{
			// The viewport projection supplies the target's depth, so the reference point below
			// lies at the same distance from the camera.
			Vector3 point	 =   camera.WorldToViewportPoint(target.position);
				
			Vector3 delta			 =   target.position - camera.ViewportToWorldPoint(new Vector3(0.2f, 0.5f, point.z));
			
			// Moving by delta puts the target at 20% across and mid-height of the view.
			Vector3 destination	 =   transform.position + delta;
			
			transform.position		 =   Vector3.SmoothDamp(transform.position, destination, ref velocity, 0f);
		}
		
	}  
}
