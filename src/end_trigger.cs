using UnityEngine;
public class end_trigger : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		other.gameObject.GetComponent<moto>().arrive();
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
