/*
 * Drives a rigidbody around a looped waypoint route in the XY plane. Start reads the waypoints by
 * child name and sets their z to 0. Move faces the current waypoint and pushes forward until
 * within 0.01 units, then advances the index and wraps to 0 after the last.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
 
public class trafficMovement : MonoBehaviour
{    
	private int crashed = 0;
	
	public int currentwaypoint = 0;
	
	public GameObject waypointObject;
	
    Vector3[] waypoints;
	
	int waypointCount;
	
    public float speed = 0.01f;
 	
	private Vector3 destination = Vector3.zero;

    private float minDistanceToReachDestination = 0.01f;
 
    // Use this for initialization
    void Start()
    {
		
		waypointCount = waypointObject.transform.childCount;
		
		waypoints = new Vector3[waypointCount];
		
        for (int i = 0; i < waypointCount; i++)
        {     
		// Transform.Find looks children up by name, so every index from 0 to childCount - 1 needs
		// a child with exactly that name.
		waypoints[i] = waypointObject.transform.Find(i.ToString()).position; 
		
		waypoints[i].z = 0f;
		
		}
		
        // Set destination to first waypoint
        destination = waypoints[currentwaypoint];
    }
 
    // Update is called once per frame
    void Update()
    {
		
		destination = waypoints[currentwaypoint];
		
		
        Move();
    }
	
    // Moves the GameObject
    void Move()
    {
        // Only x is cleared. The VelocityChange force below adds speed every frame, so y and z
        // keep what earlier frames added.
        rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, rigidbody.velocity.z);
		
		Vector3 journey = new Vector3(transform.position.x, transform.position.y, 0);
		
		
        if (Vector3.Distance(journey, destination) > minDistanceToReachDestination)
        {
            // Get the rotation
            Vector3 targetVector = destination - transform.position;
			
			targetVector.z = 0;
			
            Quaternion wantedRotation = Quaternion.LookRotation(targetVector);

            // Rotate towards our target
            transform.rotation = wantedRotation;
            
			rigidbody.AddForce(transform.forward * speed, ForceMode.VelocityChange);
        }
     
			else
			{
			    currentwaypoint += 1;
			}
        
        if (currentwaypoint >= waypointCount)
        {
            currentwaypoint = 0;
        }
		
		 destination = waypoints[currentwaypoint];
		
		
        
    }
}
