using UnityEngine;

public class select_map : MonoBehaviour {

    public int m_map_id;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 选择造型
    /// </summary>
    public void select_click()
    {
        sys.app.m_select_map = m_map_id;
    }
}
