using UnityEngine;

public class EraserScript : MonoBehaviour {

		
	/// <summary>
	/// Destroys anything entering this trigger, whatever its tag.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
		Destroy(other.gameObject);
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
