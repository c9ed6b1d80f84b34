/*
 * Runs a pre-race selection screen where the player picks a motorcycle, a rider, a map or an
 * online mode, buys or levels up items, and starts a race. Each frame, Update first works through
 * the shared queue sys.app.m_message, where button handlers and this class post dialog, shop and
 * purchase requests. It then refreshes whichever selection panel is visible and eases the stat
 * bars toward their targets. Cached ids such as m_moto_id, m_dir_id, m_map_id and m_net_id are
 * compared with the selections held in sys.app, so a panel is rebuilt only when its selection
 * changes; writing 100 or 110 into a cache forces a rebuild. Start must run first, because it
 * fills the model, checkbox, map and net lists that the update methods index.
 */
using System.IO;
using System;
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
public class moto_show : MonoBehaviour
{
    /// <summary>
    /// Guide object. Start shows it once when autodrome.JumpToSelect is set, and show_net hides it
    /// again.
    /// </summary>
    public GameObject Guid_Net;
    /// <summary>
    /// Coin purchase object that hide_dialog and BuyCoins activate.
    /// </summary>
    public GameObject AddCoin_obj;
    /// <summary>
    /// Motorcycle index that update_moto last drew. 100 and 110 never equal a selection index, so
    /// writing either forces a redraw on the next Update.
    /// </summary>
    public int m_moto_id = 100;
    /// <summary>
    /// Rider index that update_directer last drew. It follows the same sentinel rule as m_moto_id.
    /// </summary>
    public int m_dir_id = 100;
    /// <summary>
    /// Coin total last written to m_gold_label. Update rewrites the label only when sys.app.m_gold
    /// differs from it.
    /// </summary>
    int m_gold = 999;
    /// <summary>
    /// Map index last drawn by update_map. The initial 100 forces the first draw.
    /// </summary>
    int m_map_id = 100;
    /// <summary>
    /// Network mode last drawn by update_net. The initial 100 forces the first draw.
    /// </summary>
    int m_net_id = 100;
    /// <summary>
    /// Stamina value last drawn into m_mass_sprite by update_mass.
    /// </summary>
    int m_mass = 10;
    /// <summary>
    /// Transforms of the motorcycle models. update_moto activates only the one whose name equals
    /// the selected s_moto.m_name.
    /// </summary>
    public ArrayList m_motos=new ArrayList();
    /// <summary>
    /// Rider models, in the same index order as sys.app.m_dir.
    /// </summary>
    public ArrayList m_dirs = new ArrayList();
    /// <summary>
    /// Rider checkboxes. Index i is checked only when rider i is selected.
    /// </summary>
    public ArrayList m_dir_check = new ArrayList();
    /// <summary>
    /// Motorcycle checkboxes, in the same index order as sys.app.m_moto.
    /// </summary>
    public ArrayList m_moto_check = new ArrayList();
    /// <summary>
    /// Map cards, in the same index order as sys.app.m_autodrome, m_top_star and m_t_map.
    /// </summary>
    public ArrayList m_maps = new ArrayList();
    /// <summary>
    /// Online mode entries. Entry i is highlighted when sys.app.m_network equals i + 1.
    /// </summary>
    public ArrayList m_nets = new ArrayList();

    /// <summary>
    /// One message object reused by several handlers. Start, buy_libao_0/1 and uplevel_full set its
    /// type and codes, and double_ok or uplevel_full pushes it onto sys.app.m_message.
    /// </summary>
    public s_message m_message = new s_message();
    public UISprite m_speed;                 //速度
    public UISprite m_force;                 //动力
    public UISprite m_controllability;       //操控


    public UISprite m_tili;                 //体力恢复
    public UISprite m_jiqiao;                 //加速技巧
    public UISprite m_pinhen;                 //平衡能力

    /// <summary>
    /// Filled from sys.app.m_nandu on a 0 to 20 scale in Update.
    /// </summary>
    public UISprite m_nandu;

    public UILabel m_speed_num;                 //速度
    public UILabel m_force_num;                 //动力
    public UILabel m_controllability_num;       //操控


    public UILabel m_tili_num;                 //体力恢复
    public UILabel m_jiqiao_num;                 //加速技巧
    public UILabel m_pinhen_num;                 //平衡能力
    public UILabel m_nandu_num;



    public UISprite m_lock;                 //解锁
    public UISprite m_mass_sprite;                 //体力
    public UISprite m_buy_button;
    public UISprite m_start_button;
    public UISprite m_net_button;
    public UISprite m_start_game;

    public UILabel m_moto_name;             //摩托车名称
    public UILabel m_moto_gold;             //摩托车价格

    public UILabel m_dir_name;
    public UILabel m_dir_gold;

    public UILabel m_gold_label;            //金钱
    public UILabel m_text_label;
    public UILabel m_player_id;
    public UILabel m_player_cont;
    public UILabel m_player_name;


    public GameObject m_tip;
    public GameObject m_mask;
    public GameObject m_select_moto;
    public GameObject m_select_map;
    public GameObject m_select_dir;
    public GameObject m_select_net;
    public GameObject m_moto_show;
    public GameObject m_shop;
    public GameObject m_wait;
    public GameObject m_free_button;
    public GameObject m_net_select;
    public GameObject m_net_wait;
    public GameObject m_buy_tip;
    public GameObject m_buy_and_start;
    public GameObject m_login_panel;
    public GameObject m_one_panel;
    public GameObject m_levelup_dialog;
    /// <summary>
    /// Motorcycle captured by uplevel_full. When the code-12 reply arrives, that motorcycle is
    /// raised even if the selection has changed since.
    /// </summary>
    int m_uplevel_moto = 0;

    public GameObject diamond;
    /// <summary>
    /// Becomes 1 once the review reward has been granted. It is persisted in reward_review.dat.
    /// </summary>
    int m_review = 0;
    /// <summary>
    /// Countdown in seconds before the offline race loads. start_game sets it to 0.1, and Update
    /// loads "loading" when it reaches zero.
    /// </summary>
    float m_start_time = 0;
    /// <summary>
    /// Seconds until the next opponent name is revealed. Update re-draws it between 0.2 and 1 after
    /// each reveal.
    /// </summary>
    public float m_player_init_time = 1;
    /// <summary>
    /// Number of opponent names revealed so far. Update loads the race once it reaches the list
    /// size.
    /// </summary>
    public int m_player_init_num = 0;



    /// <summary>
    /// Base stats of the selected motorcycle. The *_show fields are the eased numbers written to
    /// the labels.
    /// </summary>
    float m_moto_speed;
    float m_moto_force;
    float m_moto_controllability;
    float m_moto_speed_show;
    float m_moto_force_show;
    float m_moto_controllability_show;

    /// <summary>
    /// Stats of the selected rider, drawn on a 0 to 10 scale.
    /// </summary>
    float m_dir_tili;
    float m_dir_jiqiao;
    float m_dir_pinheng;



    /// <summary>
    /// Read from sys.app.m_commons. They are the denominators that turn motorcycle stats into bar
    /// fills, so each setting must parse as a float.
    /// </summary>
    float m_max_speed;
    float m_max_force;
    float m_max_controllability;


    public AudioSource m_sound;
    public GameObject m_single_dialog;
    public GameObject m_double_dialog;
    public GameObject m_qiyou_dialog;
    public GameObject m_libao;
    public UISprite m_moto_level;
    // Use this for initialization
    void Start()
    {
        // Empties the opponent list so Update's online-wait branch does not start with names left
        // from an earlier visit.
        sys.app.m_temp_player_name.Clear();
        if (sys.app.m_sound > 0)
        {
            m_sound.enabled = true;
        }
        else
        {
            m_sound.enabled = false;
        }


        m_max_speed = float.Parse(sys.app.m_commons["max_speed"]);
        m_max_force = float.Parse(sys.app.m_commons["max_force"]);
        m_max_controllability = float.Parse(sys.app.m_commons["max_controllability"]);
        // The order here does not decide which model is shown, since update_moto matches by name.
        // The count does bound update_moto's checkbox loop.
        m_motos.Add(m_moto_show.transform.FindChild("motuo_c_01"));
        m_motos.Add(m_moto_show.transform.FindChild("motuo_p_01"));
        m_motos.Add(m_moto_show.transform.FindChild("motuo_p_02"));
        m_motos.Add(m_moto_show.transform.FindChild("motuo_p_03"));
        m_motos.Add(m_moto_show.transform.FindChild("motuo_p_04"));
        m_motos.Add(m_moto_show.transform.FindChild("motuo_z_01"));
        m_motos.Add(m_moto_show.transform.FindChild("motuo_z_02"));
        m_motos.Add(m_moto_show.transform.FindChild("motuo_z_03"));

        // GameObject.Find only returns active objects, so all four panels are switched on while
        // their children are collected and then all but the motorcycle panel are hidden again.
        m_select_moto.SetActive(true);
        m_select_dir.SetActive(true);
        m_select_map.SetActive(true);
        m_select_net.SetActive(true);

        // These counts (7 riders, 8 motorcycles, 6 maps, 3 net entries) fix the list sizes. An
        // index from sys.app outside them makes the ArrayList indexers throw.
        for (int i = 0; i < 7; i++)
        {
            GameObject game = GameObject.Find("directer_show_" + i);
            m_dirs.Add(game);
            game = GameObject.Find("select_dir_" + i);
            m_dir_check.Add(game);
        }
        for (int i = 0; i < 8; i++)
        {
            GameObject game = GameObject.Find("select_moto_" + i);
            m_moto_check.Add(game);
        }
        for (int i = 0; i < 6; i++)
        {
            GameObject map = GameObject.Find("map_" + i);
            m_maps.Add(map);
        }
        for (int i = 0; i < 3; i++)
        {
            GameObject net = GameObject.Find("net_" + i);
            m_nets.Add(net);
        }

        m_select_moto.SetActive(true);
        m_select_dir.SetActive(false);
        m_select_map.SetActive(false);
        m_select_net.SetActive(false);

        sys.app.play_mus("sound/mus_2");

        // The displayed numbers start at zero so Update's easing counts them up.
        m_moto_speed_show = 0;
        m_moto_force_show = 0;
        m_moto_controllability_show = 0;
        // The reward flag is loaded before deciding whether to ask for a review.
        reader_review();
        // The count is checked before it is incremented, so with a starting count of 0 the prompt
        // first appears on the fourth visit. It appears only while no review reward has been
        // granted and m_ad is 1. Accepting it pushes m_message, now typed "review", which
        // message() rewards.
        if (sys.app.m_review_num > 2 && m_review == 0 && sys.app.m_ad == 1)
        {
            s_message message = new s_message();
            message.m_type = "double_dialog";
            message.m_string.Add("To evaluate us with all stars, you will get bonus 2000");
            sys.app.m_message.Add(message);
            m_message.m_type = "review";
        }
        sys.app.m_review_num++;
        m_player_id.text = "userID:" + sys.app.m_player_id;
        m_player_name.text = sys.app.m_player_id;
        show_one();
        // JumpToSelect_JustOne stops this guide from appearing again during the session, and
        // PlayerPrefs records that it was shown.
        if (autodrome.JumpToSelect && !autodrome.JumpToSelect_JustOne)
        {
            Guid_Net.SetActive(true);
            autodrome.JumpToSelect = false;
            autodrome.JumpToSelect_JustOne = true;

            PlayerPrefs.SetInt("Guid_Net", 1);
        }
    }
    /// <summary>
    /// Pays for one level-up in coins. The cost is a fifth of the coin price: a 5000-coin
    /// motorcycle costs 1000 per level. The level value in m_moto is incremented and saved. With
    /// too few coins, a dialog is queued and nothing changes.
    /// </summary>
    void uplevel_one()
    {
        hide_uplevel();
         s_moto m_moto_t = sys.app.m_t_moto[sys.app.m_select_moto] as s_moto;
        int gold = m_moto_t.m_gold / 5;
        if (sys.app.m_gold < gold)
        {
            //钱不够去买
            s_message message = new s_message();
            message.m_type = "single_dialog";
            string text = "Game coins not enough, \ncontinue to make effort";
            message.m_string.Add(text);
            sys.app.m_message.Add(message);
            return;
        }
        else
        {
            sys.app.m_gold -= gold;
            sys.app.m_moto[sys.app.m_select_moto] = (int)sys.app.m_moto[sys.app.m_select_moto] + 1;
            sys.app.save();
        }
        // 110 forces update_moto to redraw the level bar with the new value.
        m_moto_id = 110;
    }

    /// <summary>
    /// Requests a full upgrade through purchase code 12. When the "unlock" reply with code 12
    /// reaches message(), the captured motorcycle's level is set to 6.
    /// </summary>
    void uplevel_full()
    {
        hide_uplevel();
        m_message.m_type = "moto_send";
        m_message.m_ints.Clear();
        m_uplevel_moto = sys.app.m_select_moto;
        m_message.m_ints.Add(12);
        sys.app.m_message.Add(m_message); 
        m_moto_id = 110;
    }


    void show_uplevel()
    {
        // Levels run from 1 (owned) to 6 (maximum), so only values above 5 skip the dialog. A
        // level of 0 still shows the price.
        if ((int)sys.app.m_moto[sys.app.m_select_moto] > 5)
        {
            return;
        }
        s_moto m_moto_t = sys.app.m_t_moto[sys.app.m_select_moto] as s_moto;
        int gold = m_moto_t.m_gold / 5;
        // The price text goes on the Label child of the dialog's "ok" child.
        UILabel label = m_levelup_dialog.transform.FindChild("ok").FindChild("Label").transform.GetComponent<UILabel>();
        label.text = gold + " coins to level up";
        m_levelup_dialog.SetActive(true);
    }
    void hide_uplevel()
    {
        m_levelup_dialog.SetActive(false);
    }

    /// <summary>
    /// Marks the review reward as taken and stores the 4-byte int. OpenOrCreate does not truncate,
    /// so the write replaces the file's first four bytes.
    /// </summary>
    void writer_review()
    {
        m_review = 1;
        FileStream f = new FileStream(Application.persistentDataPath + "//reward_review.dat", FileMode.OpenOrCreate, FileAccess.ReadWrite);
        BinaryWriter writer = new BinaryWriter(f);
        writer.Write(m_review);
        f.Close();
    }
    /// <summary>
    /// A new or empty file leaves m_review at its default of 0. OpenOrCreate creates the file if it
    /// is absent.
    /// </summary>
    void reader_review()
    {
        FileStream f = new FileStream(Application.persistentDataPath + "//reward_review.dat", FileMode.OpenOrCreate, FileAccess.ReadWrite);
        BinaryReader reader = new BinaryReader(f);
        if (f.Length > 0)
        {
            m_review = reader.ReadInt32();
        }
        f.Close();
    }
    /// <summary>
    /// Shows the bundle offer and preloads the shared m_message with purchase code 9. Nothing is
    /// requested until double_ok pushes m_message. A code-9 reply grants rider 2 and motorcycle 2.
    /// </summary>
    void buy_libao_0()
    {
        s_message message = new s_message();
        message.m_type = "double_dialog";
        message.m_string.Add("Alice riders + racing shapeshifters \n Price only ＄1.01!");
        sys.app.m_message.Add(message);
        m_message.m_type = "moto_send";
        m_message.m_ints.Clear();
        m_message.m_ints.Add(9);
        Debug.Log("赛车变形者 + 车手爱丽丝\n 优惠价 仅需80000钱币！");
    }
    /// <summary>
    /// Same pattern with code 10. Its reply adds 39 to each of the three item counters.
    /// </summary>
    void buy_libao_1()
    {
        s_message message = new s_message();
        message.m_type = "double_dialog";
        message.m_string.Add("39 Acceleration bottles  + 39 mines +39 mines \n Original ＄11.7 and  now special price \n only ＄2.52");
        sys.app.m_message.Add(message);
        m_message.m_type = "moto_send";
        m_message.m_ints.Clear();
        m_message.m_ints.Add(10);
    }
    /// <summary>
    /// Sends whatever m_message holds at that moment: a "review" set in Start, or a moto_send from
    /// a bundle or upgrade handler. It then activates AddCoin_obj through hide_dialog.
    /// </summary>
    void double_ok()
    {
        Debug.Log(m_message.m_type);
        sys.app.m_message.Add(m_message);
        hide_dialog();
    }
    void buy_tip()
    {
        m_buy_tip.gameObject.SetActive(!m_buy_tip.gameObject.activeSelf);
    }
    /// <summary>
    /// Acts on whichever panel is visible, motorcycle first. A motorcycle coin purchase returns
    /// early; the other motorcycle outcomes fall through to the rider check.
    /// </summary>
    void buy()
    {
        if (m_moto_show.gameObject.activeSelf)
        {
            s_moto moto_t = sys.app.m_t_moto[sys.app.m_select_moto] as s_moto;
            // An item priced at zero in both currencies is unlocked only by collection;
            // update_moto and update_directer handle index 6 that way.
            if (moto_t.m_gold == 0 && moto_t.m_rmb==0)
            {
                s_message message = new s_message();
                message.m_type = "single_dialog";
                string text = "Gather together all the other cars, \nwill automatically unlock";
                message.m_string.Add(text);
                sys.app.m_message.Add(message);
                return;
            }
            // Coin purchase. For example, 3000 coins and a price of 2000 leave 1000, and the item
            // is stored at level 1.
            if (sys.app.m_gold >= moto_t.m_gold&&moto_t.m_rmb==0)
            {
                sys.app.m_gold -= moto_t.m_gold;
                sys.app.m_moto[sys.app.m_select_moto] = 1;
                // The first coin purchase records the Guid_show flag in PlayerPrefs.
                if (!autodrome.Has_show)
                {
                    autodrome.Has_show = true;
                    PlayerPrefs.SetInt("Guid_show",1);
                }
                sys.app.save();
                // Setting 0 forces a redraw unless motorcycle 0 is selected.
                m_moto_id = 0;
                return;
            }
            else if (moto_t.m_rmb > 0)
            {
                if (sys.app.m_select_moto == 3)
                {
                    s_message message = new s_message();
                    message.m_type = "moto_send";
                    message.m_ints.Add(0);
                    sys.app.m_message.Add(message);
                }
                if (sys.app.m_select_moto == 4)
                {
                    s_message message = new s_message();
                    message.m_type = "moto_send";
                    message.m_ints.Add(1);
                    sys.app.m_message.Add(message);
                }
                if (sys.app.m_select_moto == 5)
                {
                    s_message message = new s_message();
                    message.m_type = "moto_send";
                    message.m_ints.Add(2);
                    sys.app.m_message.Add(message);
                }
                if (sys.app.m_select_moto == 7)
                {
                    s_message message = new s_message();
                    message.m_type = "moto_send";
                    message.m_ints.Add(3);
                    sys.app.m_message.Add(message);


                }
            }
            else
            {
                // Coin price without enough coins: the coin purchase object is opened.
                hide_dialog();
            }
        }
        if (m_select_dir.gameObject.activeSelf)
        {
            s_directer directer_t = sys.app.m_t_directer[sys.app.m_select_dir] as s_directer;
            if (directer_t.m_gold == 0 && directer_t.m_rmb == 0)
            {
                s_message message = new s_message();
                message.m_type = "single_dialog";
                string text = "Gather together other racers \nwill automatically unlock";
                message.m_string.Add(text);
                sys.app.m_message.Add(message);
                return;
            }
            // Unlike the motorcycle branch, a successful rider purchase does not return early, but
            // no code follows it.
            if (sys.app.m_gold >= directer_t.m_gold && directer_t.m_rmb==0)
            {
                sys.app.m_gold -= directer_t.m_gold;
                sys.app.m_dir[sys.app.m_select_dir] = 1;
                sys.app.save();
                m_dir_id = 0;
            }
            else if (directer_t.m_rmb > 0)
            {
                if (sys.app.m_select_dir == 3)
                {
                    s_message message = new s_message();
                    message.m_type = "moto_send";
                    message.m_ints.Add(4);
                    sys.app.m_message.Add(message);
                }
                if (sys.app.m_select_dir == 4)
                {
                    s_message message = new s_message();
                    message.m_type = "moto_send";
                    message.m_ints.Add(5);
                    sys.app.m_message.Add(message);
                }
                if (sys.app.m_select_dir == 5)
                {
                    s_message message = new s_message();
                    message.m_type = "moto_send";
                    message.m_ints.Add(6);
                    sys.app.m_message.Add(message);
                }
            }
            else
            {
                hide_dialog();
            }
        }
    }
    /// <summary>
    /// The request is posted rather than acted on, so message() opens m_shop during the next
    /// Update.
    /// </summary>
    public void show_shop()
    {
        s_message message = new s_message();
        message.m_type = "show_shop";
        sys.app.m_message.Add(message);
    }
    void hide_wait()
    {
        m_wait.SetActive(false);
    }
    void show_tip()
    {
        m_tip.SetActive(true);
    }
    /// <summary>
    /// Activates AddCoin_obj. It runs after double_ok and whenever a purchase cannot be paid.
    /// </summary>
    void hide_dialog()
    {
        AddCoin_obj.SetActive(true);
    }
    void hide_dialog_2()
    {
        if (m_single_dialog.activeSelf)
        {
            m_single_dialog.SetActive(false);
        }
    }
    void show_moto()
    {
        // Resetting the cache to 100 makes update_moto redraw the panel when it becomes visible
        // again.
        m_moto_id = 100;
        m_moto_show.SetActive(true);
        m_select_moto.SetActive(true);
        m_select_dir.SetActive(false);
        m_select_map.SetActive(false);
        m_select_net.SetActive(false);
        m_buy_and_start.SetActive(true);
        m_moto_level.gameObject.SetActive(true);
    }
    void show_directer()
    {
        m_dir_id = 100;
        m_moto_show.SetActive(false);
        m_select_moto.SetActive(false);
        m_select_dir.SetActive(true);
        m_select_map.SetActive(false);
        m_select_net.SetActive(false);
        m_buy_and_start.SetActive(true);
        m_moto_level.gameObject.SetActive(false);
    }
    void show_map()
    {
        // Network mode 0 means an offline race. start_game then enforces map locks and charges no
        // entry cost.
        sys.app.m_network = 0;
        m_lock.gameObject.SetActive(false);
        m_moto_show.SetActive(false);
        m_select_moto.SetActive(false);
        m_select_dir.SetActive(false);
        m_select_map.SetActive(true);
        m_select_net.SetActive(false);
        m_buy_and_start.SetActive(false);
        m_moto_level.gameObject.SetActive(false);
    }
    void show_net()
    {
        if (Guid_Net.activeSelf)
        {
            Guid_Net.SetActive(false);
        }

        // Opening the online panel defaults to mode 1, the first net entry, unless a mode is
        // already chosen.
        if (sys.app.m_network == 0)
        {
            sys.app.m_network = 1;
        }
        m_lock.gameObject.SetActive(false);
        m_moto_show.SetActive(false);
        m_select_moto.SetActive(false);
        m_select_dir.SetActive(false);
        m_select_map.SetActive(false);
        m_select_net.SetActive(true);
        m_buy_and_start.SetActive(false);
        m_moto_level.gameObject.SetActive(false);
        show_one();
    }
    void hide_one()
    {
        m_one_panel.SetActive(false);
    }
    /// <summary>
    /// Purchase code 11. Its reply unlocks maps 1 to 3 and adds 20 to each item counter.
    /// </summary>
    void buy_one()
    {
        hide_one();
        s_message message = new s_message();
        message.m_type = "moto_send";
        message.m_ints.Add(11);
        sys.app.m_message.Add(message); 
    }
    /// <summary>
    /// Hides m_one_panel only when maps 1, 2 and 3 are all unlocked. If any is locked, the panel
    /// keeps its current state.
    /// </summary>
    void show_one()
    {
        if ((int)sys.app.m_autodrome[1] == 0 || (int)sys.app.m_autodrome[2] == 0 || (int)sys.app.m_autodrome[3] == 0)
        {
            return;
        }
        else
        {
            m_one_panel.SetActive(false);
        }
    }
    void click_return()
    {
        // From the map panel, return goes back to the motorcycle panel; from any other panel it
        // leaves for the login scene.
        if (m_select_map.activeSelf)
        {
            show_moto();
        }
        else
        {
            sys.app.load_scene("login");
        }
    }
    /// <summary>
    /// Code 7 adds one stamina point, and code 8 below refills stamina to 10.
    /// </summary>
    void buy_1_qiyou()
    {
        m_qiyou_dialog.SetActive(false);
        s_message message = new s_message();
        message.m_type = "moto_send";
        message.m_ints.Add(7);
        sys.app.m_message.Add(message);
    }
    void buy_all_qiyou()
    {
        m_qiyou_dialog.SetActive(false);
        s_message message = new s_message();
        message.m_type = "moto_send";
        message.m_ints.Add(8);
        sys.app.m_message.Add(message);
    }
    void no_qiyou()
    {
        m_qiyou_dialog.SetActive(false);
    }
    public void hide_login()
    {
        // Copies the edited name into the player id and saves it. start_game calls this first, so
        // a name typed before starting is kept.
        sys.app.m_player_id =m_player_name.text;
        m_login_panel.SetActive(false);
        sys.app.save();
    }
    public void show_login()
    {
        m_player_name.text=sys.app.m_player_id;
        m_login_panel.SetActive(true);
    }
    public void show_qiyou()
    {
        m_qiyou_dialog.SetActive(true);
    }
    void start_game()
    {
        hide_login();
        // With no stamina left, the fuel dialog opens and no race starts.
        if (sys.app.m_mass <= 0)
        {
            m_qiyou_dialog.SetActive(true);
            return;
        }
        // Locked maps block only offline races.
        if ((int)sys.app.m_autodrome[sys.app.m_select_map] <= 0 && sys.app.m_network == 0)
        {
            s_message message = new s_message();
            message.m_type = "single_dialog";
            s_map m_map = (s_map)sys.app.m_t_map[sys.app.m_select_map - 1];
            string text = m_map.m_show_name + "If you win the first place, \nyou can unlock the map";
            message.m_string.Add(text);
            sys.app.m_message.Add(message);
            return;
        }

        int  map_id=sys.app.m_select_map;

        if (sys.app.m_network > 0)
        {
            // The entry cost is looked up by mode; for example, mode 2 reads "net_cost_2".
            int cost = int.Parse(sys.app.m_commons["net_cost_" + sys.app.m_network]);
            if (sys.app.m_gold < cost)
            {
                s_message message = new s_message();
                message.m_type = "single_dialog";
                string text = "Game coins not enough, \ncontinue to make effort";
                message.m_string.Add(text);
                sys.app.m_message.Add(message);
                return;
            }
            else
            {
                sys.app.m_gold -= cost;
            }
            // Online mode n replaces the chosen map with a random one in 0..n-1, since the integer
            // Random.Range excludes its maximum. Mode 3 gives map 0, 1 or 2.
            sys.app.m_select_map = UnityEngine.Random.Range(0, (int)sys.app.m_network);
            // Draws random names until seven distinct ones are collected; has_name stays true only
            // when the name is not yet in the list. The loop ends only if m_player_name holds at
            // least seven distinct names.
            while (sys.app.m_temp_player_name.Count < 7)
            {
                string t_name = (string)sys.app.m_player_name[UnityEngine.Random.Range(0, sys.app.m_player_name.Count)];
                bool has_name = true;
                for (int i = 0; i < sys.app.m_temp_player_name.Count; i++)
                {
                    if ((string)sys.app.m_temp_player_name[i] == t_name)
                    {
                        has_name = false;
                    }
                }
                if (has_name)
                {
                    sys.app.m_temp_player_name.Add(t_name);
                }
            }

            // Update now sees the filled opponent list and reveals the names before loading the
            // race.
            m_net_select.SetActive(false);
            m_net_wait.SetActive(true);
        }
        //记录体力时间
        if (sys.app.m_mass == 10 && sys.app.m_time < sys.app.get_tick())
        {
            sys.app.m_time = sys.app.get_tick() + 300;
        }
        // Stops the menu music.
        sys.app.play_mus("");
        sys.app.m_mass--;
        // Uses sys.app.m_select_map after any online replacement, so the race loads the map
        // actually chosen.
        s_map m_map_t = sys.app.m_t_map[sys.app.m_select_map] as s_map;
        sys.app.m_load_name = m_map_t.m_name;
        m_mask.SetActive(true);
        // For offline races, Update loads the race about 0.1 seconds later.
        m_start_time = 0.1f;
        // An unowned rider is replaced by the highest owned index, because the loop keeps
        // overwriting. Owning riders 0 and 2 gives 2. The motorcycle fallback below works the same
        // way.
        if ((int)sys.app.m_dir[sys.app.m_select_dir] == 0)
        {
            for (int i = 0; i < sys.app.m_dir.Count; i++)
            {
                if ((int)sys.app.m_dir[i] > 0)
                {
                    sys.app.m_select_dir = i;
                }
            }
        }
        if ((int)sys.app.m_moto[sys.app.m_select_moto] == 0)
        {
            for (int i = 0; i < sys.app.m_moto.Count; i++)
            {
                if ((int)sys.app.m_moto[i] > 0)
                {
                    sys.app.m_select_moto = i;
                }
            }
        }
        // Persists the coins, stamina and selection changes made above.
        sys.app.save();
    }
    void update_moto()
    {
        // Redraws only when the selection differs from the cached id.
        if (m_moto_id != sys.app.m_select_moto)
        {
            m_moto_id = sys.app.m_select_moto;
            // Motorcycle 6 is owned only while all seven others are owned. The check runs on every
            // redraw, so losing another motorcycle sets it back to 0. An existing level is kept,
            // and 0 becomes 1 once it qualifies; for example, level 4 stays 4.
            if (sys.app.m_select_moto == 6 )
            {
                int unlock = (int)sys.app.m_moto[sys.app.m_select_moto];
                unlock = unlock == 0 ? 1 : unlock;
                for (int i = 0; i < 8; i++)
                {
                    if (i != 6 && (int)sys.app.m_moto[i] == 0)
                    {
                        unlock = 0;
                        Debug.Log("lock" + i);
                    }
                }
                sys.app.m_moto[m_moto_id] = unlock;
            }
            s_moto m_moto_t = sys.app.m_t_moto[m_moto_id] as s_moto;
            Debug.Log("select moto:" + m_moto_t.m_name);
            m_moto_name.text = m_moto_t.m_show_name;        //摩托车名称
            m_moto_gold.text = m_moto_t.m_gold.ToString();        //摩托车价格
            m_moto_gold.gameObject.SetActive(true);
            // Price text priority: the paid price (with the diamond icon), then the coin price,
            // then the collection hint.
            if (m_moto_t.m_rmb > 0)
            {
                //显示价格
                m_moto_gold.text = m_moto_t.m_rmb.ToString();        //摩托车价格
                diamond.SetActive(true);
            }
            else if (m_moto_t.m_gold > 0)
            {
                //显示文字
                m_moto_gold.text = m_moto_t.m_gold.ToString() + "coins";        //摩托车价格
                diamond.SetActive(false);
            }
            else
            {
                m_moto_gold.text = "Gather together all the other cars, \nwill automatically unlock";
                diamond.SetActive(false);
            }

            // Locked items show the lock and price. Owned items show the level bar at (level − 1)
            // / 5, so level 3 fills 0.4 and level 6 fills 1.
            if ((int)sys.app.m_moto[m_moto_id] <= 0)
            {
                m_lock.gameObject.SetActive(true);                    //是否解锁
                m_moto_gold.gameObject.SetActive(true);        //摩托车价格
                m_moto_level.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                m_lock.gameObject.SetActive(false);                    //是否解锁
                m_moto_gold.gameObject.SetActive(false);        //摩托车价格
                m_moto_level.transform.parent.gameObject.SetActive(true);
                m_moto_level.fillAmount = ((int)sys.app.m_moto[m_moto_id]-1) / 5f;
            }

            m_moto_speed = m_moto_t.m_speed;        //速度
            m_moto_controllability = m_moto_t.m_controllability; //操控
            m_moto_force = m_moto_t.m_force; //动力
            // Bars and numbers restart at zero so Update animates them toward the new motorcycle's
            // values.
            m_speed.fillAmount = 0; //速度
            m_force.fillAmount = 0; //动力
            m_controllability.fillAmount = 0; //操控
            m_moto_speed_show = 0;
            m_moto_force_show = 0;
            m_moto_controllability_show = 0;
            m_moto_show.transform.localEulerAngles = new Vector3(0, 0, 0);

            // Checkboxes are matched by index, but models are matched by name.
            for (int i = 0; i < m_motos.Count; i++)
            {
                if (i == m_moto_id)
                {
                    (m_moto_check[i] as GameObject).GetComponent<UICheckbox>().isChecked = true;
                }
                else
                {
                    (m_moto_check[i] as GameObject).GetComponent<UICheckbox>().isChecked = false;
                }

                if (m_moto_t.m_name == (m_motos[i] as Transform).name)
                {
                    (m_motos[i] as Transform).gameObject.SetActive(true);
                }
                else
                {
                    (m_motos[i] as Transform).gameObject.SetActive(false);
                }
            }
        }
    }
    void update_directer()
    {
        if (m_dir_id != sys.app.m_select_dir)
        {
            m_dir_id = sys.app.m_select_dir;
            // Rider 6 is owned only while riders 0 to 5 are all owned. Its value is forced to 1 or
            // 0 on each redraw.
            if (sys.app.m_select_dir == 6)
            {

                int unlock = 1;
                for (int i = 0; i < 7; i++)
                {
                    if (i != 6 && (int)sys.app.m_dir[i] == 0)
                    {
                        unlock = 0;
                    }
                }
                sys.app.m_dir[sys.app.m_select_dir] = unlock;
            }
            s_directer directer_t = sys.app.m_t_directer[m_dir_id] as s_directer;
            m_dir_name.text = directer_t.m_show_name;        //摩托车名称
            m_dir_gold.gameObject.SetActive(true);
            // Rider prices are shown with a dollar sign when paid, as coins otherwise, and as the
            // collection hint when both are zero.
            if (directer_t.m_rmb > 0)
            {
                //显示价格
                m_dir_gold.text = "＄" + directer_t.m_rmb.ToString();        //摩托车价格
            }
            else if (directer_t.m_gold > 0)
            {
                //显示文字
                m_dir_gold.text = directer_t.m_gold.ToString() + "coins";        //摩托车价格
            }
            else
            {
                m_dir_gold.text = "Gather together other drivers \nwill automatically unlock";        //摩托车价格

            }
            Debug.Log("select moto :" + (int)sys.app.m_dir[m_dir_id]);
            // m_lock is shared with the motorcycle panel and is toggled to match the rider.
            if ((int)sys.app.m_dir[m_dir_id] <= 0)
            {
                m_lock.gameObject.SetActive(true);                    //是否解锁
                m_dir_gold.gameObject.SetActive(true);        //摩托车价格
            }
            else
            {
                m_lock.gameObject.SetActive(false);                    //是否解锁
                m_dir_gold.gameObject.SetActive(false);        //摩托车价格
            }

            // Rider bars restart at zero so Update eases them up to the new rider's stats.
            m_tili.fillAmount = 0;//体力恢复
            m_jiqiao.fillAmount = 0;//加速技巧
            m_pinhen.fillAmount = 0;//平衡能力

            m_dir_tili = directer_t.m_tili;//体力恢复
            m_dir_jiqiao = directer_t.m_jiqiao;//加速技巧
            m_dir_pinheng = directer_t.m_pinghen;//平衡能力
            for (int i = 0; i < m_dirs.Count; i++)
            {
                if (i == m_dir_id)
                {
                    (m_dir_check[i] as GameObject).GetComponent<UICheckbox>().isChecked = true;
                    (m_dirs[i] as GameObject).SetActive(true);
                }
                else
                {
                    (m_dir_check[i] as GameObject).GetComponent<UICheckbox>().isChecked = false;
                    (m_dirs[i] as GameObject).SetActive(false);
                }
            }
        }
    }
    void free()
    {
        // message() here has no branch for "free", so it steps over it and leaves it queued.
        s_message message = new s_message();
        message.m_type = "free";
        sys.app.m_message.Add(message);
    }
    void update_net()
    {
        // Highlights entry i when the mode equals i + 1: full alpha and size for that entry, 0.8
        // scale and 0.6 alpha for the others.
        if (sys.app.m_network != m_net_id)
        {
            m_net_id = sys.app.m_network;
            for (int i = 0; i < m_nets.Count; i++)
            {
                GameObject net = m_nets[i] as GameObject;
                if (m_net_id == i + 1)
                {
                    net.GetComponent<UIPanel>().alpha = 1;
                    net.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    net.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                    net.GetComponent<UIPanel>().alpha = 0.6f;
                }
            }
        }
    }
    void update_map()
    {
        // A changed selection redraws every card. Stars fill in thirds, so 2 stars give about
        // 0.67.
        if (sys.app.m_select_map != m_map_id)
        {
            m_map_id = sys.app.m_select_map;
            for (int i = 0; i < m_maps.Count; i++)
            {
                GameObject map_obj = m_maps[i] as GameObject;
                float fillAmount = (int)sys.app.m_top_star[i];
                map_obj.transform.FindChild("star").gameObject.GetComponent<UISprite>().fillAmount = fillAmount / 3f;
                if (m_map_id == i)
                {
                    // Centres the chosen card by setting the spring target to −index × 280. Map 2
                    // targets x = −560.
                    Vector3 v = new Vector3(-m_map_id * 280, 0, 0);
                    map_obj.transform.parent.parent.GetComponent<SpringPanel>().target = v;
                    map_obj.GetComponent<UIPanel>().alpha = 1;
                    map_obj.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    map_obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                    map_obj.GetComponent<UIPanel>().alpha = 0.6f;
                }

                // A card's lock shows while its m_autodrome entry is 0 or less.
                if ((int)sys.app.m_autodrome[i] > 0)
                {
                    map_obj.transform.Find("lock").gameObject.SetActive(false);
                }
                else
                {
                    map_obj.transform.Find("lock").gameObject.SetActive(true);
                }
            }

            GameObject time_label = GameObject.Find("map_top_time");
            time_label.GetComponent<UILabel>().text = sys.app.get_time_text_min((float)sys.app.m_top_score[sys.app.m_select_map]);

            s_map map = (s_map)sys.app.m_t_map[sys.app.m_select_map];
            time_label = GameObject.Find("map_reward_0");
            // Reward tiers show the full, half and third reward with integer division; 1000 shows
            // 1000, 500 and 333.
            time_label.GetComponent<UILabel>().text = map.m_reward.ToString();
            time_label = GameObject.Find("map_reward_1");
            time_label.GetComponent<UILabel>().text = (map.m_reward / 2).ToString();
            time_label = GameObject.Find("map_reward_2");
            time_label.GetComponent<UILabel>().text = (map.m_reward / 3).ToString();
        }
        else
        {
            // While touching, the selection is derived from the scroll position as |x − 140| /
            // 280, truncated. For example, x = −560 gives 700 / 280 = 2.5, which selects map 2.
            // The next redraw then snaps the spring to that card.
            if (Input.touchCount > 0)
            {
                GameObject map_obj = m_maps[0] as GameObject;
                sys.app.m_select_map = (int)((Mathf.Abs(map_obj.transform.parent.parent.transform.localPosition.x-140)) / 280f);
            }
        }
    }
    void update_mass() {
        // time is now minus the recovery time, so a non-positive value means recovery is still
        // pending. The countdown label shows only then, and only below full stamina.
        long time= sys.app.get_tick() - sys.app.m_time;
        if (time > 0 || sys.app.m_mass>=10)
        {
            if (m_text_label.gameObject.activeSelf)
            {
                m_text_label.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!m_text_label.gameObject.activeSelf)
            {
                m_text_label.gameObject.SetActive(true);
            }
            //分秒倒数
            m_text_label.text = sys.app.get_time_text((int)time);
        }


        // Redraws only on change. The bar fills stamina × 0.1, so 7 gives 0.7.
        if (m_mass == sys.app.m_mass)
        {
            return;
        }
        m_mass = sys.app.m_mass;
        m_mass_sprite.fillAmount = sys.app.m_mass * 0.1f;

    }

    void buy_and_start()
    {

    }

    /// <summary>
    /// Processes the queue in order. A handled message is removed without advancing i, so the next
    /// one slides into the same slot. Unknown types are skipped and stay queued.
    /// </summary>
    void message()
    {
        // Hides the bundle offer once both of its items are owned.
        if ((int)sys.app.m_dir[2] == 1 && (int)sys.app.m_moto[2] == 1 && m_libao.activeSelf)
        {
            m_libao.SetActive(false);
        }
        int i = 0;
        while (i < sys.app.m_message.Count)
        {
            s_message message_t = sys.app.m_message[i] as s_message;
            if (message_t.m_type == "single_dialog")
            {
                m_single_dialog.SetActive(true);
                // A dialog shows the message's first string in its "des" child.
                m_single_dialog.transform.FindChild("des").gameObject.GetComponent<UILabel>().text = (string)message_t.m_string[0];
                sys.app.m_message.RemoveAt(i);
            }
            else if (message_t.m_type == "double_dialog")
            {
                m_double_dialog.SetActive(true);
                m_double_dialog.transform.FindChild("des").gameObject.GetComponent<UILabel>().text = (string)message_t.m_string[0];
                sys.app.m_message.RemoveAt(i);
            }
            else if (message_t.m_type == "show_shop")
            {
                m_shop.SetActive(true);
                sys.app.m_message.RemoveAt(i);
            }
            else if (message_t.m_type == "show_wait")
            {
                m_wait.SetActive(true);
                sys.app.m_message.RemoveAt(i);
            }
            else if (message_t.m_type == "review")
            {
                // The 20000-coin reward is granted once, guarded by the persisted flag.
                // moto_send(8, 0) is called for every review message.
                if (m_review == 0)
                {
                    m_review = 1;
                    writer_review();
                    sys.app.m_gold += 20000;
                    sys.app.save();
                }
                sys.app.moto_send(8,0);
                sys.app.m_message.RemoveAt(i);
            }
            else if (message_t.m_type == "hide_wait")
            {
                m_wait.SetActive(false);
                sys.app.m_message.RemoveAt(i);
            }
            else if (message_t.m_type == "buy_mass")
            {
                // Stamina costs the "mass" price from m_commons and refills to 10. Without enough
                // coins, only the shared m_message is retyped; nothing is queued here.
                if (sys.app.m_gold < int.Parse(sys.app.m_commons["mass"]))
                {
                    //钱不够去买
                    m_message.m_type = "show_shop";
                }
                else
                {
                    sys.app.m_gold -= int.Parse(sys.app.m_commons["mass"]);
                    sys.app.m_mass = 10;
                }
                sys.app.m_message.RemoveAt(i);
            }
            else if (message_t.m_type == "unlock")
            {
                // Purchase reply codes: 0–3 unlock motorcycles 3, 4, 5 and 7; 4–6 unlock riders 3,
                // 4 and 5; 7 and 8 restore stamina; 9–12 grant bundles or a full upgrade; 13–16
                // change nothing. Zeroing the caches forces redraws unless index 0 is selected.
                if ((int)message_t.m_ints[0] == 0)
                {
                    sys.app.m_moto[3] = 1;
                    m_moto_id = 0;
                    m_dir_id = 0;
                }
                else if ((int)message_t.m_ints[0] == 1)
                {
                    sys.app.m_moto[4] = 1;
                    m_moto_id = 0;
                    m_dir_id = 0;
                }
                else if ((int)message_t.m_ints[0] == 2)
                {
                    sys.app.m_moto[5] = 1;
                    m_moto_id = 0;
                    m_dir_id = 0;
                }
                else if ((int)message_t.m_ints[0] == 3)
                {
                    sys.app.m_moto[7] = 1;
                    m_moto_id = 0;
                    m_dir_id = 0;
                }
                else if ((int)message_t.m_ints[0] == 4)
                {
                    sys.app.m_dir[3] = 1;
                    m_moto_id = 0;
                    m_dir_id = 0;
                }
                else if ((int)message_t.m_ints[0] == 5)
                {
                    sys.app.m_dir[4] = 1;
                    m_moto_id = 0;
                    m_dir_id = 0;
                }
                else if ((int)message_t.m_ints[0] == 6)
                {
                    sys.app.m_dir[5] = 1;
                    m_moto_id = 0;
                    m_dir_id = 0;
                }
                else if ((int)message_t.m_ints[0] == 7)
                {
                    sys.app.m_mass += 1;
                }
                else if ((int)message_t.m_ints[0] == 8)
                {
                    sys.app.m_mass = 10;
                }
                else if ((int)message_t.m_ints[0] == 9)
                {
                    sys.app.m_dir[2] = 1;
                    sys.app.m_moto[2] = 1;
                    m_moto_id = 0;
                    m_dir_id = 0;
                }
                else if ((int)message_t.m_ints[0] == 10)
                {
                    sys.app.m_item_0 += 39;
                    sys.app.m_item_1 += 39;
                    sys.app.m_item_2 += 39;
                    m_moto_id = 0;
                    m_dir_id = 0;
                }
                else if ((int)message_t.m_ints[0] == 11)
                {
                    sys.app.m_item_0 += 20;
                    sys.app.m_item_1 += 20;
                    sys.app.m_item_2 += 20;
                    sys.app.m_autodrome[1] = 1;
                    sys.app.m_autodrome[2] = 1;
                    sys.app.m_autodrome[3] = 1;
                }
                else if ((int)message_t.m_ints[0] == 12)
                {
                    sys.app.m_moto[m_uplevel_moto] = 6;
                    m_moto_id = 110;
                }
                else if ((int)message_t.m_ints[0] == 13 || (int)message_t.m_ints[0] == 14 || (int)message_t.m_ints[0] == 15 || (int)message_t.m_ints[0] == 16)
                {
                }

                // Every unlock reply, including unknown codes, is removed and followed by a save.
                sys.app.m_message.RemoveAt(i);
                sys.app.save();
            }
            else
            {
                // Types this screen does not handle are left for other readers of the queue.
                i++;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The queue is drained first, so purchases and dialogs show in the same frame.
        message();

        // Online wait: after an initial one second, each name goes into label net_player_name_k at
        // random 0.2 to 1 second intervals. Once all are shown, the race loads.
        if (sys.app.m_network > 0 && sys.app.m_temp_player_name.Count > 0)
        {
            Debug.Log("wait " + m_player_init_num);
            if (m_player_init_num >= sys.app.m_temp_player_name.Count)
            {
                Application.LoadLevel("loading");
                return;
            }
            else
            {
                if (m_player_init_time > 0)
                {
                    m_player_init_time -= Time.deltaTime;
                }
                else
                {
                    GameObject text = GameObject.Find("net_player_name_" + m_player_init_num);
                    text.GetComponent<UILabel>().text = (string)sys.app.m_temp_player_name[m_player_init_num];
                    m_player_init_time = UnityEngine.Random.Range(0.2f, 1);
                    m_player_init_num++;
                }

            }
        }
        else if (m_start_time > 0)
        {
            // Offline countdown set by start_game.
            m_start_time -= Time.deltaTime;
            if (m_start_time <= 0)
            {
                Application.LoadLevel("loading");
            }
        }
        // Only the visible panel is refreshed. The online button follows the start button, and the
        // buy button replaces both while the selection is unowned.
        if (m_select_dir.gameObject.activeSelf)
        {
            update_directer();
            if ((int)sys.app.m_dir[sys.app.m_select_dir] > 0)
            {
                if (m_buy_button.gameObject.activeSelf)
                {
                    m_buy_button.gameObject.SetActive(false);
                }
                if (!m_start_button.gameObject.activeSelf)
                {
                    m_start_button.gameObject.SetActive(true);
                    m_net_button.gameObject.SetActive(true);
                }
            }
            else
            {
                if (!m_buy_button.gameObject.activeSelf)
                {
                    m_buy_button.gameObject.SetActive(true);
                }
                if (m_start_button.gameObject.activeSelf)
                {
                    m_start_button.gameObject.SetActive(false);
                }
                if (m_net_button.gameObject.activeSelf)
                {
                    m_net_button.gameObject.SetActive(false);
                }
            }
        }
        else if (m_select_moto.gameObject.activeSelf)
        {
            update_moto();
            if ((int)sys.app.m_moto[sys.app.m_select_moto] > 0)
            {
                if (m_buy_button.gameObject.activeSelf)
                {
                    m_buy_button.gameObject.SetActive(false);
                }
                if (!m_start_button.gameObject.activeSelf)
                {
                    m_start_button.gameObject.SetActive(true);
                    m_net_button.gameObject.SetActive(true);
                }
            }
            else
            {
                if (!m_buy_button.gameObject.activeSelf)
                {
                    m_buy_button.gameObject.SetActive(true);
                }
                if (m_start_button.gameObject.activeSelf)
                {
                    m_start_button.gameObject.SetActive(false);
                }
                if (m_net_button.gameObject.activeSelf)
                {
                    m_net_button.gameObject.SetActive(false);
                }
            }
        }
        else if (m_select_map.gameObject.activeSelf)
        {
            update_map();
        }
        else if (m_select_net.gameObject.activeSelf)
        {
            update_net();
        }

        if (m_gold != sys.app.m_gold)
        {
            m_gold = sys.app.m_gold;
            m_gold_label.text = m_gold.ToString();
        }
        update_mass();

        // Each level above 1 adds 5%. Base speed 100 at level 3 gives 100 + 100 × 0.05 × 2 = 110,
        // which is a 0.55 fill when max_speed is 200.
        int level = (int)sys.app.m_moto[sys.app.m_select_moto];
        if (level > 0) level--;
        float speed_value = (m_moto_speed + m_moto_speed * 0.05f * level) / m_max_speed;
        float force_value = (m_moto_force + m_moto_force * 0.05f * level) / m_max_force;
        float controllability_value = (m_moto_controllability + m_moto_controllability * 0.05f * level) / m_max_controllability;
        float v = 0;
        // Speed only eases upward, relying on update_moto resetting it to zero. Each frame closes
        // deltaTime × 5 of the gap, about 8% at 60 fps. The label shows twice the eased value.
        if (m_speed.fillAmount < speed_value)
        {
            v = (speed_value - m_speed.fillAmount) * Time.deltaTime * 5;
            m_speed.fillAmount += v;

            m_moto_speed_show += (m_moto_speed + m_moto_speed * 0.05f * level - m_moto_speed_show) * Time.deltaTime * 5;
            m_speed_num.text = ((int)(m_moto_speed_show * 2)).ToString();
        }
        // Force and controllability ease in both directions. Force shows twice its value, and
        // controllability ten times its value.
        if (m_force.fillAmount != force_value)
        {
            m_force.fillAmount += (force_value - m_force.fillAmount) * Time.deltaTime * 5;

            m_moto_force_show += (m_moto_force + m_moto_force * 0.05f * level - m_moto_force_show) * Time.deltaTime * 5;
            m_force_num.text = ((int)(m_moto_force_show * 2)).ToString();
        }
        if (m_controllability.fillAmount != controllability_value)
        {
            m_controllability.fillAmount += (controllability_value - m_controllability.fillAmount) * Time.deltaTime * 5;

            m_moto_controllability_show += (m_moto_controllability + m_moto_controllability * 0.05f * level - m_moto_controllability_show) * Time.deltaTime * 5;
            m_controllability_num.text = ((int)(m_moto_controllability_show * 10)).ToString();
        }

        // Difficulty fills on a 0 to 20 scale, so 10 fills half the bar.
        m_nandu.fillAmount = sys.app.m_nandu / 20f;
        m_nandu_num.text = sys.app.m_nandu.ToString();

        // Rider stats fill on a 0 to 10 scale with slower easing (factor 1). Their labels show the
        // fill as a percentage, so a stat of 8 settles near 80.
        if (m_tili.fillAmount != m_dir_tili / 10)
        {
            v = (m_dir_tili / 10f - m_tili.fillAmount) * Time.deltaTime;
            m_tili.fillAmount += v;
            m_tili_num.text = ((int)(m_tili.fillAmount * 100)).ToString(); //体力恢复
        }
        if (m_pinhen.fillAmount != m_dir_pinheng / 10)
        {
            v = (m_dir_pinheng / 10f - m_pinhen.fillAmount) * Time.deltaTime;
            m_pinhen.fillAmount += v;
            m_pinhen_num.text = ((int)(m_pinhen.fillAmount * 100)).ToString();//平衡能力
        }
        if (m_jiqiao.fillAmount != m_dir_jiqiao / 10)
        {
            v = (m_dir_jiqiao / 10f - m_jiqiao.fillAmount) * Time.deltaTime;
            m_jiqiao.fillAmount += v;
            m_jiqiao_num.text = ((int)(m_jiqiao.fillAmount * 100)).ToString();//加速技巧
        }

        // A touch drag turns the model by the finger's horizontal delta in degrees. Without a
        // drag, the model spins 10 degrees per second.
        Vector2 v2 = new Vector2(0, 0);
        if (Input.touchCount > 0)
        {
            v2 = Input.touches[0].deltaPosition;
        }
        if (v2.x != 0)
        {
            Vector3 angles = m_moto_show.transform.localEulerAngles;
            angles.y -= v2.x;
            m_moto_show.transform.localEulerAngles = angles;
        }
        else
        {

            Vector3 angles = m_moto_show.transform.localEulerAngles;
            angles.y -= Time.deltaTime * 10;
            m_moto_show.transform.localEulerAngles = angles;
        }
    }

    //Button function
    void BuyCoins()
    {
        // Opens the coin purchase object.
        AddCoin_obj.SetActive(true);
    }
}
