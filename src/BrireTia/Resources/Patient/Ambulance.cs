/*
 * Drives the player ambulance with the Vertical and Horizontal axes and handles the patient loop.
 * Touching a patient shows one random wound renderer and sets Time.timeScale to 0. During that
 * pause Q picks the patient up and tells LevelManager, while E destroys the patients and either
 * scores a random amount or loads scene 2. Both keys hide the wounds and restore time. Entering
 * the Hospital trigger with a patient on board removes all patients, notifies LevelManager and
 * adds 8999. OnGUI shows the score.
 */
using UnityEngine;

public class Ambulance : MonoBehaviour {
	
	public GameObject LevelManager;
	
	// Injury types
	const int papercut = 0;
	const int broken_nail = 1;
	const int shot = 2;
	const int legs_cut_off = 3;
	const int Down_Syndrome = 4;
	const int Broken_Heart = 5;
	const int Broken_Arm = 6;
	const int Stabbed_in_the_Back = 7;
	const int Concussion = 8;
	const int Balding = 9;
	const int Color_Blindness = 10;
	const int Split_in_Half = 11;
	const int Hangover = 12;
	const int Sunburn = 13;
	const int Klamydia = 14;
	const int Shot_in_the_Knee = 15;
	const int Shattered_Dreams = 16;
	const int Abused = 17;

	
	
	public float Speed = 10f;
	public float Rotation_Speed = 100f;
	
	int score = 0;
	int random;
	
	/// <summary>
	/// Set by the Q branch and cleared by takeToHospital, and only while it is true does the
	/// Hospital trigger score.
	/// </summary>
	bool Patient_On_Board = false;
	
	// Wounds
	public GameObject Wounds_Renderer1;
	public GameObject Wounds_Renderer2;
	public GameObject Wounds_Renderer3;
	public GameObject Wounds_Renderer4;
	public GameObject Wounds_Renderer5;
	public GameObject Wounds_Renderer6;
	public GameObject Wounds_Renderer7;
	public GameObject Wounds_Renderer8;
	public GameObject Wounds_Renderer9;
	public GameObject Wounds_Renderer10;
	public GameObject Wounds_Renderer11;
	public GameObject Wounds_Renderer12;
	public GameObject Wounds_Renderer13;
	public GameObject Wounds_Renderer14;
	public GameObject Wounds_Renderer15;
	public GameObject Wounds_Renderer16;
	public GameObject Wounds_Renderer17;
	public GameObject Wounds_Renderer18;
	
	GameObject patient;
	
	GameObject My_Precious;
	
	public Transform Piilo;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Time.deltaTime is 0 while Time.timeScale is 0, so the ambulance can't move during the
		// pause started by ChooseHisDestiny.
		float move = Input.GetAxis ("Vertical") * Speed;
		float rotate = Input.GetAxis ("Horizontal") * Rotation_Speed;
		move *= Time.deltaTime;
		rotate *= Time.deltaTime;
		transform.Translate(0, 0, move);
		transform.Rotate(0, rotate, 0);
		
		// get all pateints
		GameObject[] patients = GameObject.FindGameObjectsWithTag("Patient"); 
		
		// A time scale of zero marks an injured patient waiting for a choice, and key presses are
		// still read in Update while physics is paused.
		if(Time.timeScale == 0){
			
			// fix it
			if(Input.GetKeyDown(KeyCode.Q)){
				
				Time.timeScale = 1f;
				
				// With no patients the loop body never runs, so the on-board flag stays unchanged
				// and LevelManager is not told.
				for(int i = 0; i < patients.Length; i ++)
				{
					Patient_On_Board = true;
					
					pickupPotilas();
					
					patient = GameObject.FindGameObjectWithTag("Patient");
					
					patient.transform.position = Piilo.transform.position;
					
				}
				
				// i runs from 1 to 19, and 19 falls to the default, which hides the first renderer
				// again, so all 18 wounds end hidden.
				for (int i = 1; i < 20; i++)
			{
				switch (i)
			{
				case 1:
					Wounds_Renderer1.renderer.enabled = false;
					break;
				case 2:
					Wounds_Renderer2.renderer.enabled = false;
					break;
				case 3:
					Wounds_Renderer3.renderer.enabled = false;
					break;
				case 4:
					Wounds_Renderer4.renderer.enabled = false;
					break;
				case 5:
					Wounds_Renderer5.renderer.enabled = false;
					break;
				case 6:
					Wounds_Renderer6.renderer.enabled = false;
					break;
				case 7:
					Wounds_Renderer7.renderer.enabled = false;
					break;
				case 8:
					Wounds_Renderer8.renderer.enabled = false;
					break;
				case 9:
					Wounds_Renderer9.renderer.enabled = false;
					break;
				case 10:
					Wounds_Renderer10.renderer.enabled = false;
					break;
				case 11:
					Wounds_Renderer11.renderer.enabled = false;
					break;
				case 12:
					Wounds_Renderer12.renderer.enabled = false;
					break;
				case 13:
					Wounds_Renderer13.renderer.enabled = false;
					break;
				case 14:
					Wounds_Renderer14.renderer.enabled = false;
					break;
				case 15:
					Wounds_Renderer15.renderer.enabled = false;
					break;
				case 16:
					Wounds_Renderer16.renderer.enabled = false;
					break;
				case 17:
					Wounds_Renderer17.renderer.enabled = false;
					break;
				case 18:
					Wounds_Renderer18.renderer.enabled = false;
					break;
				default:
					Wounds_Renderer1.renderer.enabled = false;
					break;
				}
				}
			}
			
			// kill
			if(Input.GetKeyDown(KeyCode.E)){
				
				
				for(int i = 0; i < patients.Length; i ++)
				{
					
					
					patient = GameObject.FindGameObjectWithTag("Patient");
					
					patient.transform.position = Piilo.transform.position;
					
					// Each patient is removed after 1.5 seconds rather than at once.
					DestroyObject(patients[i], 1.5f);
					
				}
				
				Time.timeScale = 1f;
				
				// choose injury,give score based on it
				int random = Random.Range(10,75);				
				// random is 10 to 74 and random01 is 0 to 99, and this local random hides the
				// field of the same name.
				int random01 = Random.Range(0,100);
				
				// A roll below random scores 100 times the roll minus random: random 40 with
				// random01 25 gives 2500 - 40 = 2460, and random 10 with random01 0 gives -10. Any
				// other roll loads scene 2.
				if (random > random01)
				{
					
				score = score + (100 * random01 - random);
				
				}
				else 
				{
					Application.LoadLevel(2);

				}
				
				for (int i = 1; i < 20; i++)
			{
				switch (i)
			{
				case 1:
					Wounds_Renderer1.renderer.enabled = false;
					break;
				case 2:
					Wounds_Renderer2.renderer.enabled = false;
					break;
				case 3:
					Wounds_Renderer3.renderer.enabled = false;
					break;
				case 4:
					Wounds_Renderer4.renderer.enabled = false;
					break;
				case 5:
					Wounds_Renderer5.renderer.enabled = false;
					break;
				case 6:
					Wounds_Renderer6.renderer.enabled = false;
					break;
				case 7:
					Wounds_Renderer7.renderer.enabled = false;
					break;
				case 8:
					Wounds_Renderer8.renderer.enabled = false;
					break;
				case 9:
					Wounds_Renderer9.renderer.enabled = false;
					break;
				case 10:
					Wounds_Renderer10.renderer.enabled = false;
					break;
				case 11:
					Wounds_Renderer11.renderer.enabled = false;
					break;
				case 12:
					Wounds_Renderer12.renderer.enabled = false;
					break;
				case 13:
					Wounds_Renderer13.renderer.enabled = false;
					break;
				case 14:
					Wounds_Renderer14.renderer.enabled = false;
					break;
				case 15:
					Wounds_Renderer15.renderer.enabled = false;
					break;
				case 16:
					Wounds_Renderer16.renderer.enabled = false;
					break;
				case 17:
					Wounds_Renderer17.renderer.enabled = false;
					break;
				case 18:
					Wounds_Renderer18.renderer.enabled = false;
					break;
				default:
					Wounds_Renderer1.renderer.enabled = false;
					break;
				}
				}
			
				}
		}
		
	}
	
	// Set off warnings when entered, random injury
	public void OnCollisionEnter (Collision col){

	if (col.collider.tag == "Patient"){
			
		ChooseHisDestiny();


	}
		
}

	void ChooseHisDestiny(){
		
		// The Range max is exclusive, so random is 1 to 18 and the default case is never taken.
		// Each call enables one wound renderer and leaves the others as they were.
		int random = Random.Range(1,19);
		
		switch (random)
					{
			case 1:
				Wounds_Renderer1.renderer.enabled = true;
				break;
			case 2:
				Wounds_Renderer2.renderer.enabled = true;
				break;
			case 3:
				Wounds_Renderer3.renderer.enabled = true;
				break;
			case 4:
				Wounds_Renderer4.renderer.enabled = true;
				break;
			case 5:
				Wounds_Renderer5.renderer.enabled = true;
				break;
			case 6:
				Wounds_Renderer6.renderer.enabled = true;
				break;
			case 7:
				Wounds_Renderer7.renderer.enabled = true;
				break;
			case 8:
				Wounds_Renderer8.renderer.enabled = true;
				break;
			case 9:
				Wounds_Renderer9.renderer.enabled = true;
				break;
			case 10:
				Wounds_Renderer10.renderer.enabled = true;
				break;
			case 11:
				Wounds_Renderer11.renderer.enabled = true;
				break;
			case 12:
				Wounds_Renderer12.renderer.enabled = true;
				break;
			case 13:
				Wounds_Renderer13.renderer.enabled = true;
				break;
			case 14:
				Wounds_Renderer14.renderer.enabled = true;
				break;
			case 15:
				Wounds_Renderer15.renderer.enabled = true;
				break;
			case 16:
				Wounds_Renderer16.renderer.enabled = true;
				break;
			case 17:
				Wounds_Renderer17.renderer.enabled = true;
				break;
			case 18:
				Wounds_Renderer18.renderer.enabled = true;
				break;
					default:
						Wounds_Renderer1.renderer.enabled = true;
						break;
					}
		
		// Freeze time for a moment.
		
		Time.timeScale = 0f;
		
	}
	
	void OnGUI() {
		
		// Draws the running score through GUILayout on every GUI pass.
		GUILayout.Label("Score:" + score.ToString());
		

	}
	
	public void OnTriggerEnter(Collider other) {
		
		// Scores only with a patient on board, and the 8999 is added after takeToHospital has
		// already cleared that flag.
		if (other.collider.tag == "Hospital" && Patient_On_Board){
			
			// Drive to Hospital and return
			takeToHospital();
			
			score = score + 8999;
			
		}
 
}
	
	void takeToHospital()
	{
		
		// Clearing the flag, notifying LevelManager and destroying every patient lets LevelManager
		// spawn the next patient once Destroy takes effect.
		GameObject[] patient = GameObject.FindGameObjectsWithTag("Patient");
		
		Debug.Log ("Here we go!");
		
		Patient_On_Board = false;
		
		// DontRequireReceiver keeps SendMessage from logging an error when the LevelManager object
		// has no matching method.
		LevelManager.gameObject.SendMessage("PatientAtHospital", SendMessageOptions.DontRequireReceiver);
		
		for(int i = 0; i < patient.Length; i ++){
		DestroyObject(patient[i]);
		}
	}

	
	void pickupPotilas()
	{
		LevelManager.gameObject.SendMessage("PatientOnBoard", SendMessageOptions.DontRequireReceiver);
	}
}
