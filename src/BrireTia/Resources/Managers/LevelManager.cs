/*
 * Spawns the level's people, cars and patient from three sets of spawn-point transforms cached in
 * Start. Update counts tagged objects each frame and tops people up to 500, one per frame, and
 * cars up to 70, one per three-second cooldown. It spawns a single randomly tilted patient only
 * while none exists and Patient_On_Board is false. PatientOnBoard and PatientAtHospital flip that
 * flag and are reached by message from the ambulance.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {
	
	public GameObject patientPrefab;
	public GameObject carPrefab;
	
	public Transform carSpawnpointParent;
	public Transform patientSpawnpointParent;
	public GameObject personPrefab;
	
	public Transform personSpawnpointParent;
	Transform[] personSpawnpoints;
	
	Transform[] carSpawnPoints;
	
	Transform[] spawnPoints;
	
	private Quaternion rotation = Quaternion.identity;
	
	bool cooldowning = false;
	
	bool Patient_On_Board = false;
	// Use this for initialization
	void Start () {
		// GetComponentsInChildren includes the parent's own transform at index 0, so usable spawn
		// points start at index 1.
		personSpawnpoints = personSpawnpointParent.GetComponentsInChildren<Transform>();
		
		carSpawnPoints = carSpawnpointParent.GetComponentsInChildren<Transform>();
		
		spawnPoints = patientSpawnpointParent.GetComponentsInChildren<Transform>();
		
		
	
	}
	
	// Update is called once per frame
	void Update () {
		
		int tiltX = Random.Range(90,270);
		int tiltZ = Random.Range(90,270);
		
		// Each axis gets 90 to 269 degrees, and only the patient spawn uses this rotation.
		rotation.eulerAngles = new Vector3(tiltX,0,tiltZ);
		
		// just a random spawnpoint selection for the patient
		int patientSpawn = Random.Range(1, (patientSpawnpointParent.childCount + 1));
		
		GameObject[] person_object = GameObject.FindGameObjectsWithTag("Person");
		GameObject[] car_object = GameObject.FindGameObjectsWithTag("Car");
		
		GameObject[] patient = GameObject.FindGameObjectsWithTag("Patient");
		
		// The int Range max is exclusive, so with 4 direct child spawn points the index is 1 to 4
		// and skips the parent at 0. This assumes the spawn points have no children of their own.
		int personSpawn = Random.Range(1,(personSpawnpointParent.childCount + 1));
		
		if(person_object.Length < 500) {		
			
			// Person spawn
		for(int i = 0; i < 1; i++){
				
			Instantiate(personPrefab,personSpawnpoints[personSpawn].position,Quaternion.identity);
		    
			}
		}
		
		if(patient.Length == 0 && Patient_On_Board == false) {
			
			Instantiate(patientPrefab,spawnPoints[patientSpawn].position, rotation);
				
			}

		
		
		// Car Spawn
		int carSpawn = Random.Range(1,(carSpawnpointParent.childCount + 1));
		
		if(car_object.Length < 70){

			
			if (cooldowning == false){
			
			cooldowning = true;
			
			for(int i=0; i < 1; i++){
				
				StartCoroutine(Cooldown());
				
				Instantiate(carPrefab, carSpawnPoints[carSpawn].position, Quaternion.identity);
				
				}
			}
			
			}
		
	}
	
	/// <summary>
	/// WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the cooldown doesn't expire
	/// and no further car spawns.
	/// </summary>
	IEnumerator Cooldown()
	{
		yield return new WaitForSeconds(3f);
		
		cooldowning = false;
		
	}
	
	void PatientOnBoard()
	{
		Patient_On_Board = true;
	}
	
	void PatientAtHospital()
	{
		Patient_On_Board = false;
	}
}
