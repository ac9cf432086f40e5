using UnityEngine;

public class GameOver : MonoBehaviour
{
    public bool isContinue;
    public bool isQuit;
	
	// Use this for initialization
	void Start ()
    {	
	}
	
	// Update is called once per frame
	void Update ()
    {	
	}

    /// <summary>
    /// Continue loads build index 1 and quit loads index 0; isContinue wins if both are set.
    /// </summary>
    void OnMouseDown()
    {
        if (isContinue)
        {
            Debug.Log("yay");
            Application.LoadLevel(1);
        }
        else if (isQuit)
        {
            Debug.Log("jaj");
            Application.LoadLevel(0);
        }
    }
}
