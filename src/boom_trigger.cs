/*
 * Bomb trigger: the first bike that is not its owner stops dead and gets a one-second explosion
 * effect, and the bomb is destroyed.
 */
using UnityEngine;
public class boom_trigger : MonoBehaviour {
	public int m_player_id = 100;
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.GetComponent<moto>() == null) return;
		if(m_player_id == other.gameObject.GetComponent<moto>().m_player_id){
			// The owner's first touch only clears ownership, so its later touches hit.
			m_player_id = 100;
			return;
		}
		other.gameObject.GetComponent<moto>().m_speed = 0;
		GameObject res = Resources.Load("unit/firexplosion") as GameObject;
		GameObject add = (GameObject)Instantiate(res, other.transform.position, other.transform.rotation);
		Destroy(add,1);

		Destroy(this.gameObject);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
