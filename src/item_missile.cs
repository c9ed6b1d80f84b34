/*
 * A missile that flies from way point to way point round the track and stops the first bike of
 * another player it touches, leaving an explosion for one second and then removing itself.
 */
using UnityEngine;
using System.Collections;
//导弹: 沿着路标点飞行, 撞到别人的摩托车就让它停下
public class item_missile : MonoBehaviour {
	public int m_player_id = 100;
	public int m_point_id;
	public float m_speed = 80;
	void OnTriggerEnter(Collider other) {
		moto target = other.gameObject.GetComponent<moto>();
		if(target == null || target.m_player_id == m_player_id){
			return;
		}
		target.m_speed = 0;
		GameObject res = Resources.Load("unit/firexplosion") as GameObject;
		GameObject add = (GameObject)Instantiate(res, other.transform.position, other.transform.rotation);
		Destroy(add,1);

		Destroy(this.gameObject);
	}
	// Update is called once per frame
	void Update () {
		if(autodrome.GetInstance().pause_panel.gameObject.activeSelf || autodrome.GetInstance().m_item_shop.gameObject.activeSelf || autodrome.GetInstance().AddCoin_OBJ.gameObject.activeSelf){
			return;
		}
		ArrayList points = autodrome.GetInstance().m_points;
		// Heads for the next way point, wrapping to the first after the last; when it is within
		// one step it lands on the point, so it never overshoots.
		Vector3 target = ((GameObject)points[(m_point_id + 1) % points.Count]).transform.position;
		Vector3 move = target - transform.position;
		float step = m_speed * Time.deltaTime;
		if(move.magnitude <= step){
			transform.position = target;
			m_point_id = (m_point_id + 1) % points.Count;
		}else{
			transform.position += move.normalized * step;
		}
	}
}
