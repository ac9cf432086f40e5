/*
 * Keeps minimap markers 40 units above the ambulance and the patient by cycling icons each fixed
 * step. When no icon with a tag exists, a new one is placed above its target; otherwise the
 * existing one is scheduled for destruction. Markers reappear at updated positions after 0.5 s for
 * the ambulance and 2 s for the patient.
 */
using UnityEngine;

public class miniMap : MonoBehaviour
{
    GameObject Patient;
	GameObject mapicon;
	GameObject mapicon2;
	GameObject Ambulance;
	
	public GameObject mapIconPrefab;
	public GameObject mapIcon2Prefab;
	

    // Use this for initialization
    void Start()
    {
		
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        Patient = GameObject.FindGameObjectWithTag("Patient");
		Ambulance = GameObject.FindGameObjectWithTag("Player");
		
		
		GameObject[] mapIcon2 = GameObject.FindGameObjectsWithTag("mapIcon2");
		
		mapicon2 = GameObject.FindGameObjectWithTag("mapIcon2");


		   if (mapIcon2.Length == 0)
	        {
				Instantiate(mapIcon2Prefab, Ambulance.transform.position + new Vector3(0,40,0), Quaternion.identity);
				
			}
		   else{
			   
			   Destroy(mapicon2,0.5f);
			   
		   }
		
		
		GameObject[] patients = GameObject.FindGameObjectsWithTag("Patient");
		
		GameObject[] mapIcon = GameObject.FindGameObjectsWithTag("mapIcon");
		
		mapicon = GameObject.FindGameObjectWithTag("mapIcon");
		
		if (patients.Length != 0 && mapIcon.Length == 0)
		{
			Instantiate(mapIconPrefab, Patient.transform.position + new Vector3(0,40,0), Quaternion.identity);
		}
		else
		{
			
			Destroy(mapicon,2f);
			
		}
		
		
	}
}
