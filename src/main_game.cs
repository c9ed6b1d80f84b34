/*
 * The player's state, kept across every scene and reached through sys.app. Awake loads the bike,
 * rider and track tables, the common values and the player names from XML resources, then the
 * save file or a new game. Update steps from the "loading" scene to m_load_name, brings fuel back
 * on its clock, takes the purchase and ad messages that no scene takes, and polls the payment kit.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class main_game : MonoBehaviour
{
    public ArrayList m_t_moto = new ArrayList();        //摩托车表
    public ArrayList m_t_directer = new ArrayList();    //车手表
    public ArrayList m_t_map = new ArrayList();         //赛道表
    public Dictionary<string, string> m_commons = new Dictionary<string, string>();
    public ArrayList m_player_name = new ArrayList();       //联网对手名字
    public ArrayList m_temp_player_name = new ArrayList();  //本局对手名字
    public ArrayList m_message = new ArrayList();

    /// <summary>
    /// One entry per bike table row, by index; Awake puts 1 for the first and 0 for the rest, so 3
    /// bikes start as [1, 0, 0].
    /// </summary>
    public ArrayList m_moto = new ArrayList();          //0 未解锁, 1-6 等级
    public ArrayList m_dir = new ArrayList();           //0 未解锁
    public ArrayList m_autodrome = new ArrayList();     //0 未解锁
    public ArrayList m_top_score = new ArrayList();     //最好时间, 0 没有
    public ArrayList m_top_star = new ArrayList();      //星数

    public int m_gold = 3000;
    public int m_score;
    public int m_mass = 10;             //汽油
    /// <summary>
    /// m_time is in seconds as counted by get_tick.
    /// </summary>
    public long m_time;                 //下一罐汽油的时间
    public int m_item_0 = 3;            //炸弹
    public int m_item_1 = 3;            //导弹
    public int m_item_2 = 3;            //加速
    public int m_sound = 1;
    public int m_controller;            //0 重力, 1 按钮
    public int m_shijiao;               //视角
    public int m_nandu;                 //难度
    public int m_review_num;
    public int m_ad = 1;
    public string m_player_id = "Player";

    public int m_select_moto;
    public int m_select_dir;
    public int m_select_map;
    public int m_network;
    public string m_load_name = "";
    public int m_now_gold;
    public int m_now_ranking;
    public float m_now_score;

    /// <summary>
    /// Ids charged through the payment kit whose result has not been read yet.
    /// </summary>
    ArrayList m_charges = new ArrayList();  //等待结果的计费点
    AudioSource m_mus;

    void Awake()
    {
        // Every main_game except the one sys.app gives destroys its own object, so only that one
        // lives on across scenes.
        if (sys.app != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        m_mus = gameObject.AddComponent<AudioSource>();
        foreach (XmlElement e in load_xml("moto"))
        {
            s_moto moto = new s_moto();
            moto.m_name = e.GetAttribute("name");
            moto.m_show_name = e.GetAttribute("show_name");
            moto.m_anim = e.GetAttribute("anim");
            moto.m_gold = int.Parse(e.GetAttribute("gold"));
            // Prices and stats are parsed with the invariant culture, so "1.5" reads the same
            // under every locale.
            moto.m_rmb = parse(e.GetAttribute("rmb"));
            moto.m_speed = parse(e.GetAttribute("speed"));
            moto.m_force = parse(e.GetAttribute("force"));
            moto.m_controllability = parse(e.GetAttribute("controllability"));
            m_t_moto.Add(moto);
            m_moto.Add(m_moto.Count == 0 ? 1 : 0);
        }
        foreach (XmlElement e in load_xml("directer"))
        {
            s_directer directer = new s_directer();
            directer.m_name = e.GetAttribute("name");
            directer.m_show_name = e.GetAttribute("show_name");
            directer.m_gold = int.Parse(e.GetAttribute("gold"));
            directer.m_rmb = parse(e.GetAttribute("rmb"));
            directer.m_tili = parse(e.GetAttribute("tili"));
            directer.m_jiqiao = parse(e.GetAttribute("jiqiao"));
            directer.m_pinghen = parse(e.GetAttribute("pinghen"));
            m_t_directer.Add(directer);
            m_dir.Add(m_dir.Count == 0 ? 1 : 0);
        }
        foreach (XmlElement e in load_xml("map"))
        {
            s_map map = new s_map();
            map.m_name = e.GetAttribute("name");
            map.m_show_name = e.GetAttribute("show_name");
            map.m_minmap = e.GetAttribute("minmap");
            map.m_point = e.GetAttribute("point");
            map.m_swa = e.GetAttribute("swa");
            // Speeds are comma separated, so "30,32.5" gives [30, 32.5].
            foreach (string speed in e.GetAttribute("performance").Split(','))
            {
                map.m_performance.Add(parse(speed));
            }
            map.m_npc_moto = int.Parse(e.GetAttribute("npc_moto"));
            map.m_reward = int.Parse(e.GetAttribute("reward"));
            m_t_map.Add(map);
            m_autodrome.Add(m_autodrome.Count == 0 ? 1 : 0);
            // A best time starts as the float 0 and the star count as the int 0; save writes each
            // entry by its type, and load reads the best times back as floats.
            m_top_score.Add(0f);
            m_top_star.Add(0);
        }
        foreach (XmlElement e in load_xml("common"))
        {
            m_commons[e.GetAttribute("key")] = e.GetAttribute("value");
        }
        foreach (XmlElement e in load_xml("player_name"))
        {
            m_player_name.Add(e.GetAttribute("name"));
        }
        // The save is read after the tables, because load overwrites list entries by index and
        // needs them to exist.
        load();
        autodrome.Has_show = PlayerPrefs.GetInt("Guid_show") == 1;
        autodrome.JumpToSelect_JustOne = PlayerPrefs.GetInt("Guid_Net") == 1;
    }

    /// <summary>
    /// Loads the text resource of that name and returns the elements of the same name directly
    /// under its root, so "moto" reads every moto element.
    /// </summary>
    XmlNodeList load_xml(string name)
    {
        TextAsset res = Resources.Load(name) as TextAsset;
        XmlDocument xdoc = new XmlDocument();
        xdoc.LoadXml(res.text);
        return xdoc.DocumentElement.SelectNodes(name);
    }

    static float parse(string value)
    {
        return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    string save_path()
    {
        return Application.persistentDataPath + "//save.dat";
    }

    public void save()
    {
        // The fields are written in a fixed order that load reads back in exactly the same order;
        // FileMode.Create replaces the previous save.
        FileStream f = new FileStream(save_path(), FileMode.Create, FileAccess.Write);
        BinaryWriter writer = new BinaryWriter(f);
        writer.Write(m_gold);
        writer.Write(m_score);
        writer.Write(m_mass);
        writer.Write(m_time);
        writer.Write(m_item_0);
        writer.Write(m_item_1);
        writer.Write(m_item_2);
        writer.Write(m_sound);
        writer.Write(m_controller);
        writer.Write(m_shijiao);
        writer.Write(m_nandu);
        writer.Write(m_review_num);
        writer.Write(m_ad);
        writer.Write(m_player_id);
        writer.Write(m_select_moto);
        writer.Write(m_select_dir);
        writer.Write(m_select_map);
        // Each list is written as its count followed by its values.
        ArrayList[] lists = { m_moto, m_dir, m_autodrome, m_top_star, m_top_score };
        foreach (ArrayList list in lists)
        {
            writer.Write(list.Count);
            foreach (object v in list)
            {
                if (v is float) writer.Write((float)v);
                else writer.Write((int)v);
            }
        }
        f.Close();
    }

    void load()
    {
        // With no save file the defaults and the unlock states from the tables stay.
        if (!File.Exists(save_path()))
        {
            return;
        }
        FileStream f = new FileStream(save_path(), FileMode.Open, FileAccess.Read);
        BinaryReader reader = new BinaryReader(f);
        m_gold = reader.ReadInt32();
        m_score = reader.ReadInt32();
        m_mass = reader.ReadInt32();
        m_time = reader.ReadInt64();
        m_item_0 = reader.ReadInt32();
        m_item_1 = reader.ReadInt32();
        m_item_2 = reader.ReadInt32();
        m_sound = reader.ReadInt32();
        m_controller = reader.ReadInt32();
        m_shijiao = reader.ReadInt32();
        m_nandu = reader.ReadInt32();
        m_review_num = reader.ReadInt32();
        m_ad = reader.ReadInt32();
        m_player_id = reader.ReadString();
        m_select_moto = reader.ReadInt32();
        m_select_dir = reader.ReadInt32();
        m_select_map = reader.ReadInt32();
        ArrayList[] lists = { m_moto, m_dir, m_autodrome, m_top_star, m_top_score };
        foreach (ArrayList list in lists)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // Entries are assigned by index, so each count in the save must not exceed the
                // rows loaded for that table in Awake.
                if (list == m_top_score) list[i] = reader.ReadSingle();
                else list[i] = reader.ReadInt32();
            }
        }
        f.Close();
    }

    public void load_scene(string name)
    {
        // Scenes are opened through the "loading" scene; Update then opens the one stored here.
        m_load_name = name;
        Application.LoadLevel("loading");
    }

    void Update()
    {
        if (Application.loadedLevelName == "loading")
        {
            // While the loading scene is open, each Update asks for the stored scene.
            Application.LoadLevel(m_load_name);
        }
        //恢复汽油
        while (m_mass < 10 && get_tick() >= m_time)
        {
            m_mass++;
            m_time += 300;
        }
        //计费结果 (上一帧发出的计费)
        int i = 0;
        while (i < m_charges.Count)
        {
            int id = (int)m_charges[i];
            int result = PaymentSDK.getInstance.getResult(id);
            // A charge with no result yet stays in the list and is checked again next frame.
            if (result == PaymentResultCode.PAYMENT_NORESULT)
            {
                i++;
                continue;
            }
            if (result == PaymentResultCode.PAYMENT_SUCCESS)
            {
                // Only a success queues "unlock"; every finished charge queues "hide_wait" and
                // leaves the list.
                send("unlock", id);
            }
            send("hide_wait", id);
            m_charges.RemoveAt(i);
        }
        i = 0;
        // Only the message types handled here are removed; the rest stay queued for the scenes'
        // scripts.
        while (i < m_message.Count)
        {
            s_message message = m_message[i] as s_message;
            if (message.m_type == "moto_send")
            {
                m_message.RemoveAt(i);
                moto_send((int)message.m_ints[0], 1);
            }
            else if (message.m_type.StartsWith("buy_item_"))
            {
                m_message.RemoveAt(i);
                // The number after "buy_item_" is added to 13, so "buy_item_2" charges id 15.
                moto_send(13 + int.Parse(message.m_type.Substring(9)), 1);
            }
            else if (message.m_type == "free")
            {
                m_message.RemoveAt(i);
                Adunion4Unity.Instance.showInterstitialAd("gamegift");
            }
            else
            {
                i++;
            }
        }
    }

    /// <summary>
    /// charge 0 grants id at once; otherwise the payment kit charges it and the result comes back
    /// in Update.
    /// </summary>
    public void moto_send(int id, int charge)
    {
        if (charge == 0)
        {
            send("unlock", id);
            return;
        }
        PaymentSDK.getInstance.doCharge(id);
        m_charges.Add(id);
    }

    /// <summary>
    /// Queues a message carrying the id as its only int.
    /// </summary>
    void send(string type, int id)
    {
        s_message message = new s_message();
        message.m_type = type;
        message.m_ints.Add(id);
        m_message.Add(message);
    }

    public void play_mus(string name = "")
    {
        m_mus.Stop();
        // An empty name only stops the music; any other name loads that clip and loops it.
        if (name == "")
        {
            return;
        }
        m_mus.clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
        m_mus.loop = true;
        m_mus.Play();
    }

    public void play_sound(string name)
    {
        // The one-shot plays over the looping music on the same audio source.
        m_mus.PlayOneShot(Resources.Load(name, typeof(AudioClip)) as AudioClip);
    }

    public long get_tick()
    {
        // Whole seconds of local time since the start of DateTime's count, the unit used by
        // m_time.
        return DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
    }

    //比赛时间 分:秒.百分秒
    public string get_time_text_min(float seconds)
    {
        // Works in hundredths: 83.456 s gives 8345, shown as "1:23.45".
        int cs = (int)(seconds * 100);
        return cs / 6000 + ":" + (cs / 100 % 60).ToString("00") + "." + (cs % 100).ToString("00");
    }

    //倒计时 分:秒
    public string get_time_text(int seconds)
    {
        // The sign is dropped, so -125 shows as "02:05".
        seconds = Math.Abs(seconds);
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    public void ReportScore(string id, long score)
    {
        // The callback only logs whether the report went through.
        Social.ReportScore(score, id, delegate (bool success) { Debug.Log("report " + id + ": " + success); });
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    //排名: 排行榜里分数更高的人数 + 1
    public int m_self_ranking
    {
        get
        {
            int ranking = 1;
            foreach (XmlElement e in load_xml("ranking"))
            {
                // Only strictly higher scores count, so a tie does not move the player down.
                if (int.Parse(e.GetAttribute("score")) > m_score)
                {
                    ranking++;
                }
            }
            return ranking;
        }
    }
}
