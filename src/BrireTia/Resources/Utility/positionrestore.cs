using UnityEngine;

public class positionrestore : MonoBehaviour {
	
	public GameObject orig_pos;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Overrides any other movement by copying orig_pos every frame.
		transform.position = orig_pos.transform.position;
		transform.rotation = orig_pos.transform.rotation;
	}
}
