using UnityEngine;

public class select_dir : MonoBehaviour {

    public int m_dir_id;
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
        if (sys.app.m_select_dir == m_dir_id)
        {
            GetComponent<UICheckbox>().isChecked = true;
        }
        sys.app.m_select_dir = m_dir_id;
    }
}
