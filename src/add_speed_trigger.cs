/*
 * On trigger entry, sets the entering object's moto boost timer to 2; objects without moto are passed over.
 */
using UnityEngine;

public class add_speed_trigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.GetComponent<moto>() == null) return;
		other.gameObject.GetComponent<moto>().m_add_speed_time = 2;
    }
}
