// The example that does Unity's part for the game's scripts: it builds the scenes and prefabs as
// blank placeholders holding the names, children, components and wired fields the scripts look
// up, runs frames of 0.05 s and feeds the player's input, from commands on standard input.
// Every decision stays in the game's scripts.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Number of way points Race puts round the loop, evenly spaced, so with 20 each point is 18
    /// degrees from the next.
    /// </summary>
    const int Points = 20;
    /// <summary>
    /// Radius in world units of the circle the way points lie on, centred on the origin at road
    /// height.
    /// </summary>
    const float Radius = 60;

    public static void Main(string[] args)
    {
        // Each flag's value is the argument right after it; an absent flag gives -1, and the
        // default is used instead.
        int p = Array.IndexOf(args, "--platform"), d = Array.IndexOf(args, "--data");
        // With no flags the data folder is "moto-data" under the temporary folder and the platform
        // is Android.
        Start(d >= 0 ? args[d + 1] : Path.Combine(Path.GetTempPath(), "moto-data"),
            p >= 0 ? Enum.Parse<RuntimePlatform>(args[p + 1]) : RuntimePlatform.Android);
        string line;
        while (!World.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>A fresh world on the data folder, opened at "login".</summary>
    public static void Start(string data, RuntimePlatform platform = RuntimePlatform.Android)
    {
        // The data folder is created first, so World.Reset is given a folder that exists; creating
        // one that already exists changes nothing.
        Directory.CreateDirectory(data);
        World.Reset(data);
        Application.platform = platform;
        // Build is handed to World before World.Start, so the "login" scene opened next can
        // already be built by it.
        World.Build = Build;
        World.Start("login");
        // Prefabs reads the bike and rider tables on sys.app, which the main_game made by the
        // login scene fills, so it has to run after World.Start.
        Prefabs();
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with "#" are dropped before the echo, so they leave no
        // trace in the output.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        // Each command is echoed with "> " so the output that follows can be matched to it.
        Console.WriteLine("> " + line);
        switch (w[0])
        {
            case "frames":
                // Runs the given number of frames of 0.05 s each, stopping early once quit is set;
                // "frames 40" simulates 2 seconds.
                for (int i = 0; i < int.Parse(w[1]) && !World.quit; i++) World.Frame(0.05f);
                break;
            case "click":
                // GameObject.Find only finds active objects, so a hidden button gives the "no
                // active object" line instead of a message.
                GameObject target = GameObject.Find(w[1]);
                // The third word names the method to call; any words after it are joined with
                // spaces into one string argument, and with none the argument is null.
                if (target) target.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                else Console.WriteLine("no active object " + w[1]);
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(w[1]));
                break;
            case "type":
                // Sets the text of the label on the named object, the way typing into an input
                // field would; the words after the name are rejoined with single spaces.
                World.Find(w[1]).GetComponent<UILabel>().text = string.Join(" ", w.Skip(2));
                break;
            case "tilt":
                // Only the x part of the tilt is set; the invariant culture makes "0.5" parse the
                // same under every system locale.
                Input.acceleration = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), 0, 0);
                break;
            case "touch":
                Input.Drag(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(w.Skip(1).ToArray());
                break;
            case "quit":
                // Setting quit ends the read loop in Main and any "frames" run that checks it.
                World.quit = true;
                break;
        }
    }

    // Without names, each active label; with names, each object's active flag and widget values.
    static void Show(string[] names)
    {
        // The loaded scene's name comes first, in brackets, so each listing shows which scene it
        // belongs to.
        Console.WriteLine("[" + Application.loadedLevelName + "]");
        if (names.Length == 0)
            foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
                Console.WriteLine((label.transform.parent ? label.transform.parent.name + "/" : "") + label.name + ": " + label.text.Replace("\n", " "));
        foreach (string name in names)
        {
            string[] path = name.Split('/');
            GameObject g = World.Find(path[0]);
            // A name such as "parent/child" goes one level down, to a direct child only; any path
            // parts after the second are ignored.
            if (g != null && path.Length > 1) g = g.transform.FindChild(path[1]) ? g.transform.FindChild(path[1]).gameObject : null;
            if (g == null) { Console.WriteLine(name + ": none"); continue; }
            string line = name + ": active=" + g.activeInHierarchy;
            UILabel label = g.GetComponent<UILabel>();
            UISprite sprite = g.GetComponent<UISprite>();
            UIPanel panel = g.GetComponent<UIPanel>();
            UICheckbox check = g.GetComponent<UICheckbox>();
            if (label) line += " text=\"" + label.text.Replace("\n", " ") + "\"";
            if (sprite) line += " sprite=" + sprite.spriteName + " fill=" + sprite.fillAmount.ToString("0.00") + " alpha=" + sprite.alpha.ToString("0.00");
            if (panel) line += " alpha=" + panel.alpha.ToString("0.00");
            if (check) line += " checked=" + check.isChecked;
            // Objects carrying none of the four widget types print their world position and local
            // angles instead.
            if (!label && !sprite && !panel && !check) line += " at " + g.transform.position + " angles " + g.transform.localEulerAngles;
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// "login" makes the persistent game object and the payment object; any other name than
    /// "select" or "account" builds a race for each track whose name matches, and an unknown name
    /// builds nothing.
    /// </summary>
    static void Build(string name)
    {
        if (name == "login")
        {
            Make("main_game", null, typeof(main_game));
            Make("Pay_HFF", null, typeof(JoyUnitySdkDemo));
        }
        else if (name == "select") Select();
        else if (name == "account") Account();
        else
            foreach (s_map map in sys.app.m_t_map)
                if (map.m_name == name) Race(map);
    }

    /// <summary>
    /// Parents the new object under parent when one is given and adds each component type in the
    /// order listed.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        GameObject g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        foreach (Type t in types) g.AddComponent(t);
        return g;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// The collider is a trigger, so a bike passing through it calls the script's OnTriggerEnter
    /// instead of being stopped by it.
    /// </summary>
    static GameObject Box(string name, Type script, Vector3 position, Vector3 size)
    {
        GameObject g = Make(name, null, typeof(BoxCollider), script);
        g.transform.position = position;
        g.GetComponent<BoxCollider>().isTrigger = true;
        g.GetComponent<BoxCollider>().size = size;
        return g;
    }

    /// <summary>
    /// Depth-first search in child order returning the first match; root itself is not compared,
    /// and null means no descendant has the name.
    /// </summary>
    static GameObject Below(GameObject root, string name)
    {
        for (int i = 0; i < root.transform.childCount; i++)
        {
            GameObject g = root.transform.GetChild(i).gameObject;
            if (g.name == name) return g;
            g = Below(g, name);
            if (g != null) return g;
        }
        return null;
    }

    // Wires each unset public object field of the script to the object under root named as the
    // field, a blank placeholder where the scene has none; the hidden ones start inactive.
    static void Wire(Component script, GameObject root, params string[] hidden)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            // Fields already holding a value are left alone, as are fields that are neither a
            // GameObject nor a Component.
            if (f.GetValue(script) != null || (t != typeof(GameObject) && !t.IsSubclassOf(typeof(Component)))) continue;
            // An object already made under root with the field's name is reused, so the children
            // built before Wire keep their place and components.
            GameObject g = Below(root, f.Name) ?? Make(f.Name, root);
            // The field's component type is added when the found or new object lacks it, so the
            // field gets an object of the right type.
            if (t != typeof(GameObject) && g.GetComponent(t) == null) g.AddComponent(t);
            f.SetValue(script, t == typeof(GameObject) ? g : g.GetComponent(t));
            // Hidden objects are deactivated only after being wired, so the field still points at
            // them.
            if (hidden.Contains(f.Name)) g.SetActive(false);
        }
    }

    static void Select()
    {
        // Builds the selection scene: bike models, bike, rider, track and network choices,
        // dialogs, the shop, switches and the player id, all under one root.
        GameObject root = Make("moto_show", null, typeof(moto_show));
        GameObject models = Make("m_moto_show", root);
        // One empty child per bike, named after the bike's model name in the table.
        foreach (s_moto moto in sys.app.m_t_moto) Make(moto.m_name, models);
        GameObject bikes = Make("m_select_moto", root);
        for (int i = 0; i < sys.app.m_t_moto.Count; i++)
            Make("select_moto_" + i, bikes, typeof(UICheckbox), typeof(select_moto)).GetComponent<select_moto>().m_moto_id = i;
        GameObject riders = Make("m_select_dir", root);
        for (int i = 0; i < sys.app.m_t_directer.Count; i++)
        {
            Make("directer_show_" + i, riders);
            Make("select_dir_" + i, riders, typeof(UICheckbox), typeof(select_dir)).GetComponent<select_dir>().m_dir_id = i;
        }
        GameObject maps = Make("m_select_map", root);
        // The track entries go under grid, inside the scroll object that carries the spring panel.
        GameObject grid = Make("grid", Make("scroll", maps, typeof(SpringPanel)));
        for (int i = 0; i < sys.app.m_t_map.Count; i++)
        {
            GameObject map = Make("map_" + i, grid, typeof(UIPanel), typeof(select_map));
            map.GetComponent<select_map>().m_map_id = i;
            Add<UISprite>("star", map);
            Make("lock", map);
        }
        foreach (string label in new[] { "map_top_time", "map_reward_0", "map_reward_1", "map_reward_2" }) Add<UILabel>(label, maps);
        GameObject nets = Make("m_select_net", root);
        for (int i = 0; i < 3; i++)
            Make("net_" + i, nets, typeof(UIPanel), typeof(select_net)).GetComponent<select_net>().m_net_id = i + 1;
        Make("m_net_select", nets);
        GameObject wait = Make("m_net_wait", nets);
        for (int i = 0; i < 7; i++) Add<UILabel>("net_player_name_" + i, wait);
        Add<UILabel>("des", Make("m_single_dialog", root));
        Add<UILabel>("des", Make("m_double_dialog", root));
        Add<UILabel>("Label", Make("ok", Make("m_levelup_dialog", root)));
        Add<UISprite>("m_moto_level", Make("level_bar", root));
        Make("m_shop", root, typeof(shop));
        Make("m_free_button", root, typeof(UISprite), typeof(ShowYellowBtn));
        // Wire runs last, so every object made above is reused for its field; the names listed
        // start hidden.
        Wire(root.GetComponent<moto_show>(), root, "Guid_Net", "AddCoin_obj", "m_tip", "m_mask", "m_shop", "m_wait",
            "m_net_wait", "m_buy_tip", "m_login_panel", "m_levelup_dialog", "m_single_dialog", "m_double_dialog", "m_qiyou_dialog");
        string[] switches = { "sw_sound", "sw_controller", "sw_view" };
        for (int i = 0; i < switches.Length; i++)
        {
            // The switch type follows the array order: 0 for sound, 1 for controller, 2 for view.
            sw_button sw = Make(switches[i], root, typeof(sw_button)).GetComponent<sw_button>();
            sw.m_type = i;
            sw.m_on = "on";
            sw.m_off = "off";
            sw.m_gameobject = Make("icon", sw.gameObject, typeof(UISprite));
        }
        Make("player_id", root, typeof(UILabel), typeof(player_id));
    }

    // A closed loop of way points on a flat road, six start slots before the first point, a
    // finish line behind the slots reaching across the loop, and a speed pad half way round.
    static void Race(s_map map)
    {
        GameObject camera = Make("Camera", null, typeof(Camera));
        GameObject road = Make("road", null, typeof(BoxCollider));
        // The road sits on the layer named "road" and is 1000 wide each way; centred at y -0.5
        // with height 1, its top is exactly at y 0.
        road.layer = LayerMask.NameToLayer("road");
        road.transform.position = new Vector3(0, -0.5f, 0);
        road.GetComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
        for (int i = 0; i < Points; i++)
        {
            // Angle of point i; i = 5 gives a = π/2, so the sixth point is at (0, 0, 60).
            float a = 2 * Mathf.PI * i / Points;
            // Names are the track's point prefix plus a two-digit number from 01 to 20, so the
            // first point sits at (60, 0, 0).
            Make(map.m_point + (i + 1).ToString("00"), null, typeof(Renderer)).transform.position = new Vector3(Radius * Mathf.Cos(a), 0, Radius * Mathf.Sin(a));
        }
        for (int i = 0; i < 6; i++)
            Make(map.m_swa + i, null, typeof(Renderer)).transform.position = new Vector3(Radius + (i % 2 == 0 ? -2 : 2), 0.5f, -4 - 4 * (i / 2));
        // Centred at x 150 and 300 wide, the finish spans x 0 to 300 across z -23 to -17, just
        // behind the last start row at z -12.
        Box("finish", typeof(end_trigger), new Vector3(150, 0, -20), new Vector3(300, 20, 6));
        // The speed pad sits on the sixth way point at (0, 0, 60), 30 long along z.
        Box("speed_pad", typeof(add_speed_trigger), new Vector3(0, 0, Radius), new Vector3(6, 20, 30));

        GameObject root = Make("autodrome", null, typeof(autodrome));
        autodrome race = root.GetComponent<autodrome>();
        // The camera is assigned before Wire, so Wire leaves m_cam alone.
        race.m_cam = camera;
        GameObject minimap = Make("m_map_panel", root, typeof(UIPanel));
        Add<UISprite>("map", minimap);
        Make("qizi", minimap);
        GameObject back = Make("back_panel", Make("ui_center", Make("accouts_panel", root, typeof(UIPanel))));
        for (int i = 0; i < 3; i++) Make("star_" + i, back);
        foreach (string item in new[] { "m_buy_bomb", "m_buy_missile", "m_buy_upspeed" }) Add<UILabel>("Label", Make(item, root, typeof(UIPanel)));
        Make("m_last", root, typeof(UISprite), typeof(san));
        Make("m_camera_speedline", root, typeof(noise)).GetComponent<noise>().m_x = 0.05f;
        Make("m_item_shop", root, typeof(shop));
        // Wire runs after the named children exist so it reuses them; the listed fields' objects
        // start hidden.
        Wire(race, root, "AddCoin_OBJ", "accouts_panel", "pause_panel", "m_item_shop", "m_camera_speedline",
            "m_release_boom", "m_release_upspeed", "m_release_missile");
    }

    static void Account()
    {
        // Builds the results scene: an 11-row score list, each row with number, name and score
        // labels, plus two sets of three star objects.
        GameObject root = Make("account", null, typeof(account));
        GameObject list = Make("m_account_list", root);
        for (int i = 1; i <= 11; i++)
        {
            GameObject row = Make("list_" + i, list);
            foreach (string label in new[] { "no", "name", "sorce" }) Add<UILabel>(label, row);
        }
        for (int i = 1; i <= 3; i++)
        {
            // Names run hstar01 to hstar03 and star01 to star03.
            Make("hstar0" + i, root);
            Make("star0" + i, root);
        }
        Wire(root.GetComponent<account>(), root, "m_new_top", "m_account_list", "ShowGuid_BuyMoto", "ShowGuid_GetCoins");
    }

    /// <summary>
    /// Registers a blank object under each resource path the scripts load, such as
    /// "unit/firexplosion", which item_missile loads when it hits a bike.
    /// </summary>
    static void Prefabs()
    {
        // The bike is a trigger box with a character controller on the layer named "moto".
        GameObject moto_out = Box("moto_out", typeof(moto), new Vector3(), new Vector3(1, 4, 2));
        moto_out.AddComponent(typeof(CharacterController));
        moto_out.layer = LayerMask.NameToLayer("moto");
        Make("moto_bady", moto_out);
        foreach (string audio in new[] { "m_audio_moto_0", "m_audio_moto_1", "m_audio_moto_2", "m_audio_upspeed", "m_audio_release" })
            typeof(moto).GetField(audio).SetValue(moto_out.GetComponent<moto>(), Add<AudioSource>(audio, moto_out));
        World.Prefab("moto/moto_out", moto_out);
        foreach (s_moto moto in sys.app.m_t_moto)
        {
            GameObject model = Make(moto.m_name, null);
            foreach (string part in new[] { "speedup", "s", "w" }) Make(part, model);
            World.Prefab("unit/" + moto.m_name, model);
        }
        foreach (s_directer directer in sys.app.m_t_directer)
            World.Prefab("directer/" + directer.m_name, Make(directer.m_name, null, typeof(Animation)));
        GameObject name = Make("player_name", null, typeof(player_name));
        name.GetComponent<player_name>().Normal = new Vector3(0, 0, 1);
        Add<UILabel>("name", name);
        World.Prefab("ui/player_name", name);
        World.Prefab("ui/player_point", Make("player_point", null, typeof(UISprite)));
        World.Prefab("ui/npc_point", Make("npc_point", null, typeof(UISprite)));
        string[] items = { "item_wenhao", "item_missile", "item_boom", "item_speedup" };
        for (int i = 0; i < items.Length; i++)
        {
            GameObject pickup = Box(items[i], typeof(item_trigger), new Vector3(), new Vector3(4, 10, 4));
            // The item id is the array index, so item_wenhao gets 0, which item_trigger turns into
            // a random item from 1 to 3.
            pickup.GetComponent<item_trigger>().m_item_id = i;
            World.Prefab("unit/" + items[i], pickup);
        }
        World.Prefab("unit/firexplosion", Make("firexplosion", null));
        World.Prefab("unit/use_boom", Box("use_boom", typeof(boom_trigger), new Vector3(), new Vector3(3, 3, 3)));
        World.Prefab("unit/missile", Box("missile", typeof(item_missile), new Vector3(), new Vector3(6, 6, 6)));
    }
}
