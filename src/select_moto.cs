using UnityEngine;

public class select_moto : MonoBehaviour {

    public int m_moto_id;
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
        if (sys.app.m_select_moto == m_moto_id)
        {
            GetComponent<UICheckbox>().isChecked = true;
        }
        sys.app.m_select_moto = m_moto_id;
    }
}
