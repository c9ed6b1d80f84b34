using UnityEngine;

public class noise : MonoBehaviour {

    /// <summary>
    /// 偏移值
    /// </summary>
    private Vector3 m_position;

    /// <summary>
    /// 力大小X
    /// </summary>
    public float m_x;

    /// <summary>
    /// 力大小y
    /// </summary>
    public float m_y;

    /// <summary>
    /// 力大小z
    /// </summary>
    public float m_z;
    void Start()
    {
        m_position = transform.localPosition;
    }

    void Update()
    {
        //计算x，y，z随机值
         Vector3 v = new Vector3(UnityEngine.Random.Range(-m_x, m_x), UnityEngine.Random.Range(-m_y, m_y), UnityEngine.Random.Range(-m_z, m_z));
        //位置赋值
         transform.localPosition = m_position + v;
    }
}
