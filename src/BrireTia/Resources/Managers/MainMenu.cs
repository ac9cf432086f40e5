/*
 * Acts as a clickable menu item: a mouse click runs the action of every flag set in the Inspector.
 * The actions load scene 1, show a copy of htp at pos, quit, or blast this object and htp with
 * explosion force and destroy the copy made by an earlier click.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public bool isStart;
    public bool isHTP;
    public bool isQuit;
	public bool isClose;
	
    public GameObject htp;
    public GameObject pos;
	
	GameObject htpCopy;
	
    // Use this for initialization
    void Start()
    {
		
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDown()
    {

        if (isStart)
        {
            Application.LoadLevel(1);
        }
        if (isHTP)
        {
            htpCopy = Instantiate(htp, pos.transform.position, pos.transform.rotation) as GameObject;
        }
        if (isQuit)
        {
            Application.Quit();
        }
		
		if (isClose)
		{
			rigidbody.AddExplosionForce(9001f, transform.position,5000f);
			htp.rigidbody.AddExplosionForce(9001f, transform.position,5000f);
			DestroyObject(htpCopy);
			Debug.Log ("aha");
		}

	}
}
