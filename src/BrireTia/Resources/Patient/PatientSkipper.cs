/*
 * Skips the current injured patient when Space is pressed. It hides all 18 wound renderers,
 * destroys every Patient-tagged object at once and sets Time.timeScale back to 1, ending the pause
 * the ambulance starts on a patient collision. It sends nothing to LevelManager, so LevelManager's
 * on-board flag keeps its value, and a new patient appears only once none remain and that flag is
 * false.
 */
using UnityEngine;

public class PatientSkipper : MonoBehaviour
{
	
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
	
	
	public GameObject narnia;
	
	public GameObject visualslerba;
	
	public bool isSave;
	public bool isKill;
	
	void Start()
	{
	}
	
	void Update () {
		
		// The patient list is gathered every frame, before the key check, and reused for the
		// destruction below.
		GameObject[] patient = GameObject.FindGameObjectsWithTag("Patient");
		
		if(Input.GetKeyDown(KeyCode.Space)){	
			
			// Loops from 1 to 19, and 19 hits the default, which hides the first renderer a second
			// time.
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
			for(int i = 0; i < patient.Length; i++){
				DestroyObject(patient[i]);
			}
			// Restoring the time scale lets physics, FixedUpdate and the ambulance's
			// deltaTime-driven movement run again.
			Time.timeScale = 1f;
		}	
			
	}
}
