using UnityEngine;

public class PositionAbove : MonoBehaviour {
	
	public GameObject lkasjd;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// The two-argument Vector3 leaves z at zero, so the scale is (3, 3, 0).
		transform.localScale = new Vector3(3,3);
		transform.position = lkasjd.transform.position + new Vector3(0f,5f,0f);
	
	}
}
