/*
 * Turns shop button presses into s_message entries on sys.app.m_message and hides the window. Each
 * purchase queues its buy message and then a show_wait message, so the queue holds the buy before
 * the wait. review and free queue a single message with no wait.
 */
using UnityEngine;

public class shop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 显示等待
    /// </summary>
    public void show_wait()
    {
        // Only m_type is set here.
        s_message m = new s_message();
        m.m_type = "show_wait";
        sys.app.m_message.Add(m);
    }

    /// <summary>
    /// 购买0
    /// </summary>
    public void item_0()
    {
        s_message m = new s_message();
        m.m_type = "buy_item_0";
        sys.app.m_message.Add(m);
        show_wait();
        close();
    }

    /// <summary>
    /// 购买1
    /// </summary>
    public void item_1()
    {
        s_message m = new s_message();
        m.m_type = "buy_item_1";
        sys.app.m_message.Add(m);
        show_wait();
        close();
    }

    /// <summary>
    /// 购买2
    /// </summary>
    public void item_2()
    {
        s_message m = new s_message();
        m.m_type = "buy_item_2";
        sys.app.m_message.Add(m);
        show_wait();
        close();
    }

    /// <summary>
    /// 购买3
    /// </summary>
    public void item_3()
    {
        s_message m = new s_message();
        m.m_type = "buy_item_3";
        sys.app.m_message.Add(m);
        show_wait();
        close();
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void close()
    {
        // Deactivating this object hides the window, but messages already added to
        // sys.app.m_message stay there.
        transform.gameObject.SetActive(false);
    }

    public void review()
    {
        s_message m = new s_message();
        m.m_type = "review";
        sys.app.m_message.Add(m);
        close();
    }

    public void free()
    {
        s_message m = new s_message();
        m.m_type = "free";
        sys.app.m_message.Add(m);
        close();
    }
}
