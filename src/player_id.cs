/*
 * Keeps a UILabel's text equal to sys.app.m_player_id, copying it at start and again whenever the
 * two differ.
 */
using UnityEngine;

public class player_id : MonoBehaviour {

    void Start()
    {
        GetComponent<UILabel>().text = sys.app.m_player_id;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<UILabel>().text != sys.app.m_player_id)
        {
            GetComponent<UILabel>().text = sys.app.m_player_id;
        }
    }
}
