using UnityEngine;
public class end_trigger : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.GetComponent<moto>() == null) return;
		other.gameObject.GetComponent<moto>().arrive();
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
