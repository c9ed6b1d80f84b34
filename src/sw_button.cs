/*
 * A toggle button that mirrors one of three settings on sys.app, chosen by m_type: 0 is m_sound, 1
 * is m_controller and 2 is m_shijiao. A click writes the inverted value to sys.app and saves.
 * Update then sees the change and calls select_on or select_off, which swap the sprite and, for
 * sound only, set the global volume. The visuals therefore follow the stored setting, not the
 * click itself.
 */
using UnityEngine;

public class sw_button : MonoBehaviour {

    private enum sw_type{sw_sound,sw_controller};
    public string m_on;
    public string m_off;
    public bool m_switch;
    public GameObject m_gameobject;
    public int m_type;

    /// <summary>
    /// These cached copies start at 10, so if sys.app holds 0 or 1 they differ and the first Update
    /// applies the stored setting.
    /// </summary>
    private int m_sound = 10;
    private int m_controller = 10;
    private int m_shijiao = 10;
    // Use this for initialization
    void Awake()
    {

    }

	// Use this for initialization
	void Start () {
        // Start assumes on. The first Update corrects this when the stored value is 0.
        m_switch = true;
	}

    public void select_on()
    {
        if (m_gameobject!=null)
        {
            m_gameobject.GetComponent<UISprite>().spriteName = m_on;
        }

        if (m_type == 0)
        {
            AudioListener.volume = 1f;
            NGUITools.soundVolume = 1f;
        }
        m_switch = true;
    }

    public void select_off()
    {
        if (m_gameobject != null)
        {
            m_gameobject.GetComponent<UISprite>().spriteName = m_off;
        }

        if (m_type == 0)
        {
            AudioListener.volume = 0;
            NGUITools.soundVolume = 0f;
        }
        m_switch = false;
    }

    

    void OnClick()
    {
        sys.app.play_sound("Tap");
        // When m_switch is true the setting is on, so the click stores 0. When it is false the
        // click stores 1.
        if (m_switch)
        {
            Debug.Log("on");
            if (m_type == 0)
            {
                sys.app.m_sound=0;
            }
            else if (m_type == 1)
            {
                sys.app.m_controller = 0;
            }
            else if (m_type == 2)
            {
                sys.app.m_shijiao = 0;
            }
        }
        else
        {
            Debug.Log("off");
            if (m_type == 0)
            {
                sys.app.m_sound=1;
            }
            else if (m_type == 1)
            {
                sys.app.m_controller = 1;
            }
            else if (m_type == 2)
            {
                sys.app.m_shijiao = 1;
            }
        }
        // save is called after every click, even when m_type matches none of the branches.
        sys.app.save();
    }
	// Update is called once per frame
	void Update () {
        if (m_type == 0)
        {
            if (m_sound != sys.app.m_sound)
            {
                m_sound = sys.app.m_sound;
                // Any nonzero value counts as on.
                if (m_sound == 0)
                {
                    select_off();
                }
                else
                {
                    select_on();
                }
            }
        }
        else if (m_type == 1)
        {
            if (m_controller != sys.app.m_controller)
            {
                m_controller = sys.app.m_controller;
                if (m_controller == 0)
                {
                    select_off();
                }
                else
                {
                    select_on();
                }
            }
        }
        else if (m_type == 2)
        {
            if (m_shijiao != sys.app.m_shijiao)
            {
                m_shijiao = sys.app.m_shijiao;
                if (m_shijiao == 0)
                {
                    select_off();
                }
                else
                {
                    select_on();
                }
            }
        }
	}
}
