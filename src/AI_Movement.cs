using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class AI_Movement : MonoBehaviour {

	public GameObject WP_Parent;
 
	public float Speed = 10f;
	public float Rotation_Speed = 5f;
	float Slow_Down = 20f;
	
	Transform[] Waypoints;
	
	/// <summary>
	/// Starts at 1 because index 0 of Waypoints is WP_Parent's own transform.
	/// </summary>
	int Current_WP = 1;
	
	Vector3 Direction;
	
	// Use this for initialization
	void Start () {
	
		//Get the waypoints
		WP_Parent = GameObject.FindGameObjectWithTag ("WP_Parent");
		// GetComponentsInChildren includes the parent itself first, so the real waypoints begin at
		// index 1.
		Waypoints = WP_Parent.GetComponentsInChildren<Transform>(false);
	}
	
	// Update is called once per frame
	void Update () {
	
		//Direction
		Vector3 Direction = Waypoints [Current_WP].position - transform.position;
		
		//Our Rotation
		Quaternion Look = Quaternion.LookRotation(Direction, Vector3.up);
		
		//Update our rotation to look at the target
		transform.rotation = Quaternion.Lerp(transform.rotation, Look, Time.deltaTime * Rotation_Speed);
		
		RaycastHit hit;
		
		//Prepare to slow the AI down if it gets close to the front
		if(Physics.Raycast(transform.position, transform.forward, out hit, Slow_Down)){
			
			if(hit.collider.tag != "WP")
			{	//Slow the AI down
				// Speed scales with distance to the obstacle; Speed 10, hit at 10 of 20 units
				// gives 10 * 10 / 20 = 5.
				rigidbody.velocity = transform.forward * Speed * hit.distance / Slow_Down;
			}
			else
			{
				rigidbody.velocity = transform.forward * Speed;
			}
		
		}
		else
		{

			//Update our velocity, move the AI
			rigidbody.velocity = transform.forward * Speed;
		}
		
		
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.tag == "WP"){
			
			// Assumes waypoints are direct children with no children of their own, so the last
			// index equals childCount; it then wraps to 1.
			if(Current_WP == WP_Parent.transform.childCount){
				
				Current_WP = 1;
			}
			else{
				
				Current_WP ++;
				
			}
		}
	}
}
