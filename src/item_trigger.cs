using UnityEngine;
//道具: 摩托车碰到就拿到这个道具 (1 导弹, 2 炸弹, 3 加速, 0 问号随机给一个), 道具消失
public class item_trigger : MonoBehaviour {
	public int m_item_id;
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.GetComponent<moto>() == null) return;
		other.gameObject.GetComponent<moto>().m_item_id = m_item_id == 0 ? UnityEngine.Random.Range(1,4) : m_item_id;
		Destroy(this.gameObject);
	}
}
