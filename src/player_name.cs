/*
 * Keeps a name label two units above m_moto each frame, turned with the camera and offset by a
 * fixed rotation that maps the forward axis onto Normal.
 */
using UnityEngine;

public class player_name : MonoBehaviour {

    public GameObject m_Camera;
    public Vector3 Normal;
    private Quaternion direction;
    public GameObject m_moto;
    public string m_name;
	// Use this for initialization
	void Start () {
        //计算前向量到指定的Normal方向的矩阵
        direction = Quaternion.FromToRotation(new Vector3(0, 0, 1), Normal);
        transform.GetChild(0).GetComponent<UILabel>().text = m_name;
        // Each channel falls in 0.5–1, so the random color always stays light.
        transform.GetChild(0).GetComponent<UILabel>().color = new Color(Random.Range(0.5f,1.0f),Random.Range(0.5f,1.0f),Random.Range(0.5f,1.0f),1);
	}
	
	// Update is called once per frame
	void Update () {
        transform.rotation = m_Camera.transform.rotation * direction;
        transform.position = m_moto.transform.position + new Vector3(0, 2, 0);
	}
}
