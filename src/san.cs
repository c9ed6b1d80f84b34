using UnityEngine;

public class san : MonoBehaviour {

    public float m_time;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (gameObject.activeSelf && m_time <= 0)
        {
            gameObject.SetActive(false);
        }

        if (!gameObject.activeSelf && m_time > 0)
        {
            gameObject.SetActive(true);
        }

        if (m_time > 0)
        {
            m_time -= Time.deltaTime;
        }
	}
}
