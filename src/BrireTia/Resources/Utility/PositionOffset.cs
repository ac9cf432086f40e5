using UnityEngine;

public class PositionOffset : MonoBehaviour {
	
	public GameObject getpossu;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// getpossu must be assigned. The object is placed at this fixed offset from it every
		// frame.
		transform.position = getpossu.transform.position + new Vector3(-1.7f,0.5f,1.9f);
		transform.localScale = new Vector3(0.4f,0.5f,0.2f);
	}
}
