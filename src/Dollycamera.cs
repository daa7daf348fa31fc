using UnityEngine;


/// <summary>
/// Pulls the third-person camera in when a wall tagged Map lies between it and its pivot.
/// </summary>
public class Dollycamera : MonoBehaviour
{
	public float maxDistance = 2.5f;
	public float minDistance;
    public float smooth = 1f;
    public bool shoulderswitch = true;
    


    private bool wallSensor;
    private Vector3 dollyDir;
    private float distance;
    
	
	
	void Awake() 
	{
		// The starting local offset sets the direction the camera slides along and its initial
		// distance.
		dollyDir = transform.localPosition.normalized;
		distance = transform.localPosition.magnitude;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
        //shoulder swap
		if (Input.GetKeyDown(KeyCode.Z))
        {
            if (shoulderswitch)
            {
                // Z moves the pivot to the other shoulder; the X offset is mirrored, 0.48 to
                // -0.48.
                transform.parent.localPosition = new Vector3(-0.48f, 0.437f, -2.5f);
                shoulderswitch = false;
            }
            else
            {
                transform.parent.localPosition = new Vector3(0.48f, 0.437f, -2.5f);
                shoulderswitch = true;
            }
        }
		//dolly camera script
		Vector3 TargetPos = transform.parent.TransformPoint(dollyDir * maxDistance);
			
		RaycastHit hit;		
		
		// Only hits tagged Map and closer than 5 units pull the camera in; the distance stays
		// within minDistance and maxDistance.
		if (Physics.Linecast(transform.parent.position, TargetPos, out hit) && 
		   hit.distance < 5f && hit.collider.tag == "Map")
		{
			distance = Mathf.Clamp(hit.distance, minDistance, maxDistance);
			// For example 1.2345 becomes 1.23.
			distance = Mathf.Round(distance * 100f) / 100f; //round to 2 decimal places
			wallSensor = true;
		}
		
		else
		{
			distance = maxDistance;
		}
		//check for bool perfomed to avoid quick dolly in and outs
		if (wallSensor == true)
		{
			transform.localPosition = 
				Vector3.Lerp(transform.localPosition, dollyDir * distance, Time.deltaTime * smooth); 
		}

        if(Input.GetAxis("Vertical") > 0f) //if you're moving forward increase the distance.
        {
            distance = maxDistance;
        }
    }
}
