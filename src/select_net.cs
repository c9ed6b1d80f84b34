using UnityEngine;

public class select_net : MonoBehaviour {

    public int m_net_id;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 选择造型
    /// </summary>
    public void select_click()
    {
        sys.app.m_network = m_net_id;
    }
}
