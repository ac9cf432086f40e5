using UnityEngine;


public class PersonController : MonoBehaviour
{
   
	float speed;
	
	
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        // A random push of up to 2 in either direction each physics step.
        float vertical = Random.Range(-2f, 2f);


        // Vector3.forward is world Z, not the way the person faces.
        rigidbody.AddForce(Vector3.forward * vertical);

    }
}
