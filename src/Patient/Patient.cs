/*
 * Gives a patient a 150-point health pool that drains at a random rate and draws it as a red bar.
 * Running out destroys the patient and loads the GameOver scene.
 */
using UnityEngine;


public class Patient : MonoBehaviour {
	
	
	 private enum injury
	{
		papercut,
		broken_nail,
		broken_arm,
		shot,
		legs_cut_off
	}
		
	Rect patientRect;
	Texture2D patienthealthTexture;
	
	public float health = 150f;
	private float maxHealth = 150f;
	
	private float condition = 1f;
	
	// Use this for initialization
	void Start () {
		
		//width of the screen, height of the screen 0.8/10 
		patientRect = new Rect(Screen.width / 10, Screen.height * 0.8f / 10, Screen.width / 3, Screen.height / 50);
		
		patienthealthTexture = new Texture2D(1,1);
		//Red 
		patienthealthTexture.SetPixel(0,0, Color.red);
		patienthealthTexture.Apply();
		
		// Range is 0 to 199. Values 0-49 give rate 1 (25%), each later 25-wide band gives 1.5 to
		// 3.5 (12.5% each), and 175-199 gives 4.
		int random = Random.Range(0,200);
		
		if (random < 50){
		
		condition = 1f;

		}
		
		else if (random < 75){
		
		condition = 1.5f;

		}
		
		else if (random < 100){
		
		condition = 2f;

		}
		
		else if (random < 125){
		
		condition = 2.5f;
		
		}
		
		else if (random < 150){
		
		condition = 3f;

		}
		
		else if (random < 175){
		
		condition = 3.5f;

		}
		
		else {
		
		condition = 4f;

		}
		
		Debug.Log (condition);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Drains the condition value per scaled second, so 150 health at rate 2 lasts 75 s.
		health -= Time.deltaTime * condition;
	
		if(health < 0)
		{
			Destroy(gameObject);
			Application.LoadLevel ("GameOver");
		}
	}
	
	void OnGUI()
	{
		
		float progress = health / maxHealth;
		
		// The bar shrinks in proportion to health, so 75 of 150 health draws half of a third of
		// the screen width.
		float patienthealthWidth = progress * Screen.width / 3;
		
		patientRect.width = patienthealthWidth;
		
		GUI.DrawTexture(patientRect, patienthealthTexture);
		
	}
}
