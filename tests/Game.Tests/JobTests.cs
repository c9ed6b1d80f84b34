// One test a job, through the scripts as the host joins them.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Each test builds its own world and data folder through Play, so no game state set by one test
/// reaches the next. Assertions read live objects and App fields after a fixed number of frames.
/// </summary>
public class JobTests
{
    [Fact]
    public void start_opens_login_with_the_game_loaded_and_escape_quits()
    {
        // Start boots on Android with an empty data folder. The two frames let the first scene
        // finish loading before it is checked.
        Start();
        Frames(2);
        Assert.Equal("login", Application.loadedLevelName);
        Assert.Single(Object.FindObjectsOfType(typeof(main_game)));
        // A fresh save holds eight bike entries, and the first bike starts owned at level 1;
        // unowned bikes read 0 elsewhere in these tests.
        Assert.Equal(8, App.m_t_moto.Count);
        Assert.Equal(1, (int)App.m_moto[0]);
        Assert.Contains("ad: interstitial gamestart", Output.ToString());
        // Escape on the login scene quits and closes the ad kit. The ad and payment lines are
        // checked in Output because Play redirected Console into it.
        Run("key Escape", "frames 2");
        Assert.True(World.quit);
        Assert.Contains("ad: kit closed", Output.ToString());
    }

    [Fact]
    public void selecting_a_bike_shows_it_and_bike_6_unlocks_with_all_others()
    {
        // Garage starts fresh and loads the select scene, where the bike, rider, track, shop and
        // fuel screens live.
        Garage();
        Click("select_moto_1", "select_click");
        // Twenty frames let the shown model and the stat bars settle before they are read.
        Frames(20);
        Assert.Equal("Street Hawk", Text("m_moto_name"));
        Assert.Equal("2000coins", Text("m_moto_gold"));
        // Bike 1 is not owned, so the lock shows and its model motuo_p_01 replaces bike 0's model.
        // The level bar stays hidden for a bike the player lacks.
        Assert.True(Active("m_lock") && Active("motuo_p_01") && !Active("motuo_c_01") && !Active("level_bar"));
        Assert.True(Sprite("m_speed").fillAmount > 0.3f);
        float turn = Find("m_moto_show").transform.localEulerAngles.y;
        // A drag of -30 turns the shown model by +30 degrees. The modulo keeps the expected angle
        // in 0–360, as localEulerAngles reports it, and the comparison allows two decimals.
        Run("touch -30", "frames 1");
        Assert.Equal((turn + 30) % 360, Find("m_moto_show").transform.localEulerAngles.y, 2);

        // Bike 6 stays locked while any other bike is missing.
        Click("select_moto_6", "select_click");
        Assert.True(Active("m_lock"));
        // Every bike but 6 is marked owned. Selecting another bike and then bike 6 is what unlocks
        // bike 6, at level 1.
        for (int i = 0; i < 8; i++) App.m_moto[i] = i == 6 ? 0 : 1;
        Click("select_moto_0", "select_click");
        Click("select_moto_6", "select_click");
        Assert.Equal(1, (int)App.m_moto[6]);
        Assert.False(Active("m_lock"));
        // Bike 6 is set to level 3. Opening the rider screen and then the bike screen again
        // redraws the level bar with the new value.
        App.m_moto[6] = 3;
        Click("moto_show", "show_directer");
        Click("moto_show", "show_moto");
        Assert.True(Active("m_moto_level"));
        // The level fill fits (level - 1) / 5: level 3 gives 0.4, level 2 gives 0.2 in the
        // level-up test, and level 6 is the top.
        Assert.Equal(0.4f, Sprite("m_moto_level").fillAmount, 3);
    }

    [Fact]
    public void buying_a_bike_takes_coins_or_asks_for_more_or_payment()
    {
        Garage();
        Click("select_moto_1", "select_click");
        // Bike 1 costs 2000 and a fresh save holds 3000 coins, so buying leaves 1000.
        Click("moto_show", "buy");
        Assert.Equal(1000, App.m_gold);
        // Restarting on the same data folder proves both the bike and the coin count were saved.
        Start(data: Data);
        Assert.Equal(1, (int)App.m_moto[1]);
        Assert.Equal(1000, App.m_gold);

        // A restart lands on login, so the garage is loaded again by hand.
        Run("click main_game load_scene select", "frames 3");
        Click("select_moto_2", "select_click");
        Click("moto_show", "buy");
        // Bike 2 costs more than the 1000 coins left, so the add-coin panel opens instead of a
        // purchase.
        Assert.True(Active("AddCoin_obj"));
        Click("select_moto_6", "select_click");
        Click("moto_show", "buy");
        // Bike 6 cannot be bought with coins; its dialog tells the player to gather the others
        // first.
        Assert.StartsWith("Gather together", Text("m_single_dialog/des"));
        Click("select_moto_3", "select_click");
        Click("moto_show", "buy");
        // Bike 3 is sold through payment id 0. The answer is unpaid, so the bike stays locked and
        // the wait panel closes again.
        Assert.Contains("payment: charge 0 unpaid", Output.ToString());
        Assert.Equal(0, (int)App.m_moto[3]);
        Assert.False(Active("m_wait"));
        Click("select_moto_7", "select_click");
        // Paid checks that the charge went out unpaid, then records id 3 as paid. The following
        // frames unlock bike 7.
        Paid("moto_show", "buy", 3);
        Assert.Equal(1, (int)App.m_moto[7]);
    }

    [Fact]
    public void level_up_costs_a_fifth_of_the_price_up_to_the_limit()
    {
        Garage();
        // Levelling bike 0 asks 200 coins, which by the test's name is a fifth of its price.
        Click("moto_show", "show_uplevel");
        Assert.Equal("200 coins to level up", Text("ok/Label"));
        Click("moto_show", "uplevel_one");
        // 3000 - 200 = 2800 coins, and bike 0 goes from level 1 to level 2.
        Assert.Equal(2800, App.m_gold);
        Assert.Equal(2, (int)App.m_moto[0]);
        Assert.Equal(0.2f, Sprite("m_moto_level").fillAmount, 3);

        // With 100 coins, short of the 200 needed, the single dialog reports too few coins and the
        // level stays.
        App.m_gold = 100;
        Click("moto_show", "uplevel_one");
        Assert.StartsWith("Game coins not enough", Text("m_single_dialog/des"));
        // Bike 1 is owned at level 1 so it can be raised. uplevel_full goes through payment id 12
        // and sets it straight to level 6, leaving bike 0 at 2.
        App.m_moto[1] = 1;
        Click("select_moto_1", "select_click");
        Paid("moto_show", "uplevel_full", 12);
        Assert.Equal(new object[] { 2, 6 }, new[] { App.m_moto[0], App.m_moto[1] });
        // At the top level the level-up dialog no longer opens.
        Click("moto_show", "show_uplevel");
        Assert.False(Active("m_levelup_dialog"));
    }

    [Fact]
    public void riders_show_their_skills_sell_for_coins_and_rider_6_unlocks_with_all_others()
    {
        Garage();
        Click("moto_show", "show_directer");
        Click("select_dir_2", "select_click");
        // Forty frames let the rider model and skill bar settle before they are read.
        Frames(40);
        Assert.Equal("Alice", Text("m_dir_name"));
        Assert.Equal("4000coins", Text("m_dir_gold"));
        Assert.True(Active("m_lock") && Active("directer_show_2") && !Active("directer_show_0"));
        // Rider 2's skill bar is pinned only to a range, 0.3 to 0.6.
        Assert.InRange(Sprite("m_jiqiao").fillAmount, 0.3f, 0.6f);
        Click("select_dir_1", "select_click");
        // Rider 1 costs 1500, so 3000 coins drop to 1500.
        Click("moto_show", "buy");
        Assert.Equal(1, (int)App.m_dir[1]);
        Assert.Equal(1500, App.m_gold);

        // With riders 1 to 5 owned, selecting rider 6 unlocks it, the same rule as bike 6.
        for (int i = 2; i < 6; i++) App.m_dir[i] = 1;
        Click("select_dir_6", "select_click");
        Assert.Equal(1, (int)App.m_dir[6]);
        Assert.False(Active("m_lock"));
    }

    [Fact]
    public void tracks_show_stars_locks_best_time_and_rewards()
    {
        Start();
        // Two stars and a best of 75.5 s are set on track 0 before the garage loads, so the track
        // screen reads them.
        App.m_top_star[0] = 2;
        App.m_top_score[0] = 75.5f;
        Run("click main_game load_scene select", "frames 3");
        Click("moto_show", "show_map");
        // 75.5 s shows as minutes, seconds and hundredths: 1:15.50.
        Assert.Equal("1:15.50", Text("map_top_time"));
        // Two of three stars fill two thirds of the bar.
        Assert.Equal(2 / 3f, Sprite("map_0/star").fillAmount, 3);
        // Track 1 stays locked until track 0 is won.
        Assert.True(Active("map_1/lock") && !Active("map_0/lock"));
        Click("map_1", "select_click");
        // Track 1's rewards by place are 400, 400 / 2 = 200 and 400 / 3 rounded down to 133.
        Assert.Equal(new[] { "400", "200", "133" }, new[] { 0, 1, 2 }.Select(i => Text("map_reward_" + i)));
        // A small drag of 5 leaves the selected track and its rewards unchanged.
        Run("touch 5", "frames 2");
        Assert.Equal(1, App.m_select_map);
        Assert.Equal("400", Text("map_reward_0"));
        // The first return goes from the track screen back to the bike screen. The second return
        // goes to login, where there is still exactly one main_game.
        Click("moto_show", "click_return");
        Assert.True(Active("m_select_moto"));
        Click("moto_show", "click_return");
        Frames(2);
        Assert.Equal("login", Application.loadedLevelName);
        Assert.Single(Object.FindObjectsOfType(typeof(main_game)));
    }

    [Fact]
    public void start_game_checks_fuel_and_locks_then_loads_the_track_with_owned_bike_and_rider()
    {
        Garage();
        // With no fuel, the start button opens the fuel dialog instead of a race.
        App.m_mass = 0;
        Click("moto_show", "start_game");
        Assert.True(Active("m_qiyou_dialog"));
        App.m_mass = 10;
        App.m_select_map = 1;
        Click("moto_show", "start_game");
        // Track 1 is still locked, so starting shows its name followed by the unlock rule.
        Assert.Equal("HarborIf you win the first place, \nyou can unlock the map", Text("m_single_dialog/des"));

        App.m_select_map = 0;
        // Bike 2 and rider 3 are not owned, so starting falls back to bike 0 and rider 0.
        App.m_select_moto = 2;
        App.m_select_dir = 3;
        Click("moto_show", "start_game");
        // One fuel is spent (10 → 9). Since the tank had been full, the refill is due 300 s from
        // now; the range allows for the tick moving during the click.
        Assert.Equal(9, App.m_mass);
        Assert.InRange(App.m_time, App.get_tick() + 299, App.get_tick() + 300);
        Assert.Equal(0, App.m_select_moto);
        Assert.Equal(0, App.m_select_dir);
        Assert.Equal("Player", App.m_player_id);
        // Track 0's scene must load within ten frames.
        Until("track_0", 10);
    }

    [Fact]
    public void fuel_counts_down_refills_every_300_s_and_sells_by_payment()
    {
        Garage();
        App.m_mass = 5;
        App.m_time = App.get_tick() + 125;
        Frames(2);
        // 125 s left shows as 02:05, or 02:04 if a second passes during the two frames.
        Assert.Matches("02:0[45]", Text("m_text_label"));
        // The fill is fuel over a full tank of 10, so 5 gives 0.5.
        Assert.Equal(0.5f, Sprite("m_mass_sprite").fillAmount, 3);
        // A due time one second in the past gives one refill. The next due time is counted from
        // the old one, due + 300, not from now.
        long due = App.get_tick() - 1;
        App.m_time = due;
        Frames(1);
        Assert.Equal(6, App.m_mass);
        Assert.Equal(due + 300, App.m_time);

        // Each fuel purchase goes to payment, as ids 7 and 8. Both answers are unpaid, so fuel
        // stays 6, and no_qiyou closes the dialog.
        Click("moto_show", "show_qiyou");
        Click("moto_show", "buy_1_qiyou");
        Click("moto_show", "show_qiyou");
        Click("moto_show", "buy_all_qiyou");
        Click("moto_show", "show_qiyou");
        Click("moto_show", "no_qiyou");
        Assert.False(Active("m_qiyou_dialog"));
        Assert.Contains("payment: charge 7 unpaid", Output.ToString());
        Assert.Contains("payment: charge 8 unpaid", Output.ToString());
        Assert.Equal(6, App.m_mass);
    }

    [Fact]
    public void online_race_costs_coins_names_opponents_and_races_them()
    {
        Garage();
        Click("moto_show", "show_net");
        // Selecting room net_1 brings its panel to full alpha.
        Click("net_1", "select_click");
        Assert.Equal(1, Find("net_1").GetComponent<UIPanel>().alpha);
        Click("moto_show", "start_game");
        // Online entry costs 300 coins (3000 → 2700). The track is drawn as 0 or 1, along with
        // seven distinct opponent names.
        Assert.Equal(2700, App.m_gold);
        Assert.InRange(App.m_select_map, 0, 1);
        Assert.Equal(7, App.m_temp_player_name.Cast<string>().Distinct().Count());
        Assert.True(Active("m_net_wait") && !Active("m_net_select"));
        // After 25 frames the waiting list shows the first name. The drawn track's scene then has
        // 200 frames to load.
        Frames(25);
        Assert.Equal(App.m_temp_player_name[0], Text("net_player_name_0"));
        Until(((s_map)App.m_t_map[App.m_select_map]).m_name, 200);
        Frames(2);
        var names = Object.FindObjectsOfType(typeof(player_name)).Cast<player_name>().ToList();
        // There are five name tags, one for each other bike, and each carries one of the drawn
        // names.
        Assert.Equal(5, names.Count);
        Assert.All(names, n => Assert.Contains(n.m_name, App.m_temp_player_name.Cast<string>()));
    }

    [Fact]
    public void offers_go_to_payment_after_their_dialog_and_the_review_pays_once()
    {
        Start();
        // m_review_num set to 3 makes the review dialog open when the garage loads.
        App.m_review_num = 3;
        Run("click main_game load_scene select", "frames 3");
        Assert.StartsWith("To evaluate us", Text("m_double_dialog/des"));
        App.m_mass = 4;
        // Accepting the review adds 20000 coins (3000 → 23000) and fills fuel from 4 to 10.
        Click("moto_show", "double_ok");
        Assert.Equal(23000, App.m_gold);
        Assert.Equal(10, App.m_mass);
        Run("click main_game load_scene select", "frames 3");
        // After it has paid, the review dialog does not show on the next garage load.
        Assert.False(Active("m_double_dialog"));

        // Offer 1 opens its dialog before any charge. Accepting sends payment id 10 and buy_one
        // sends id 11; both are unpaid, so m_item_0 stays 3.
        Click("moto_show", "buy_libao_1");
        Assert.StartsWith("39 Acceleration", Text("m_double_dialog/des"));
        Click("moto_show", "double_ok");
        Click("moto_show", "buy_one");
        Assert.Contains("payment: charge 10 unpaid", Output.ToString());
        Assert.Contains("payment: charge 11 unpaid", Output.ToString());
        Assert.Equal(3, App.m_item_0);
    }

    [Fact]
    public void shop_items_wait_for_payment_and_the_free_button_shows_the_gift_ad()
    {
        Garage();
        Click("moto_show", "show_shop");
        Assert.True(Active("m_shop"));
        // Shop item 2 swaps the shop for the wait panel and sends payment id 15. The unpaid answer
        // closes the wait panel one frame later.
        Run("click m_shop item_2", "frames 1");
        Assert.True(Active("m_wait") && !Active("m_shop"));
        Assert.Contains("payment: charge 15 unpaid", Output.ToString());
        Frames(1);
        Assert.False(Active("m_wait"));
        Click("moto_show", "show_shop");
        // The free button shows the gift interstitial.
        Click("m_shop", "free");
        Assert.Contains("ad: interstitial gamegift", Output.ToString());
        Click("moto_show", "show_shop");
        // The shop's review button pays the same 20000 coins and closes the shop.
        Click("m_shop", "review");
        Assert.Equal(23000, App.m_gold);
        Assert.False(Active("m_shop"));
    }

    [Fact]
    public void player_name_is_edited_in_the_login_panel_saved_and_shown()
    {
        Garage();
        Click("moto_show", "show_login");
        Assert.True(Active("m_login_panel"));
        Assert.Equal("Player", Text("m_player_name"));
        // The name typed into the login field is saved when the panel hides. The garage label
        // shows it, and a restart on the same folder keeps it.
        Run("type m_player_name Zed");
        Click("moto_show", "hide_login");
        Assert.False(Active("m_login_panel"));
        Assert.Equal("Zed", Text("player_id"));
        Start(data: Data);
        Assert.Equal("Zed", App.m_player_id);
    }

    [Fact]
    public void switches_toggle_sound_controller_and_view_and_are_saved()
    {
        Garage();
        Click("sw_sound", "OnClick");
        Click("sw_controller", "OnClick");
        Click("sw_view", "OnClick");
        // Each switch is flipped once. Turning sound off mutes the AudioListener and swaps the
        // icon to off.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("off", Find("sw_sound/icon").GetComponent<UISprite>().spriteName);
        Start(data: Data);
        // After a restart the saved switches read sound 0, controller 1 and view 1. Turning sound
        // back on restores volume 1.
        Assert.Equal(new[] { 0, 1, 1 }, new[] { App.m_sound, App.m_controller, App.m_shijiao });
        Run("click main_game load_scene select", "frames 3");
        Click("sw_sound", "OnClick");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void race_sets_up_bikes_riders_stats_pickups_and_counts_down()
    {
        Start();
        // Bike 0 is raised to level 3 before the race loads.
        App.m_moto[0] = 3;
        Run("click main_game load_scene select", "frames 3");
        Click("moto_show", "show_map");
        Click("moto_show", "start_game");
        Until("track_0", 10);
        Frames(2);
        // A level-3 bike tops out at 30 × 1.15. The other five drive themselves at 0.8 to 0.88 of
        // 30, with 0.01 of slack for float error.
        Assert.Equal(30 * 1.15f, Bike(0).m_max_speed, 3);
        Assert.False(Bike(0).m_auto);
        Assert.Equal("pose_c", Find("player0").transform.FindChild("moto_bady").GetChild(0).FindChild("rider_0(Clone)").GetComponent<Animation>().clip);
        for (int i = 1; i < 6; i++) Assert.True(Bike(i).m_auto && Bike(i).m_max_speed >= 30 * 0.8f - 0.01f && Bike(i).m_max_speed <= 30 * 0.88f + 0.01f);
        // Thirty pickups named item_ are placed on the track.
        Assert.Equal(30, Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name.StartsWith("item_")));
        // The countdown reads 4, then 3 after twenty frames, then GO after sixty more. One of two
        // music tracks plays.
        Assert.Equal("4", Text("m_start_time_label"));
        Frames(20);
        Assert.Equal("3", Text("m_start_time_label"));
        Frames(60);
        Assert.Equal("GO", Text("m_start_time_label"));
        Assert.Matches("sound play sound/mus_[01]", Output.ToString());
    }

    [Fact]
    public void driving_shows_gauge_lap_time_ranking_and_steers_by_tilt_or_buttons()
    {
        Race();
        // After 120 frames the player is past speed 20 on lap 1 of 2, and the clock is under ten
        // seconds.
        Frames(120);
        Assert.True(int.Parse(Text("m_speed_label")) > 20);
        Assert.Equal("1/2", Text("m_quan_label"));
        Assert.StartsWith("0:0", Text("m_time_label"));
        Assert.InRange(int.Parse(Text("m_ranking_label")), 1, 6);
        // The minimap holds one marker for each of the six bikes, beside two other children.
        Assert.Equal(6, Find("m_map_panel").transform.childCount - 2);
        Run("tilt 0.3", "frames 1");
        // A tilt of 0.3 sets the player's turn speed to -54.
        Assert.Equal(-54, Bike(0).m_rotateSpeed, 3);

        // Button control shows the steering buttons. Holding left sets m_dir to 1 and releasing
        // sets it back to 0.
        Click("autodrome", "controller_game");
        Assert.True(Active("m_left_button"));
        Click("autodrome", "controller_left");
        Assert.Equal(1, Bike(0).m_dir);
        Click("autodrome", "controller_release");
        Assert.Equal(0, Bike(0).m_dir);
        moto npc = Enumerable.Range(1, 5).Select(Bike).OrderBy(b => b.m_speed).Last();
        Assert.True(Bike(0).m_speed > 20 && npc.m_speed > 0);
        // While paused, the fastest bot is moved onto the player. One frame later both speeds read
        // 0 and the collision line is printed.
        Click("autodrome", "pause_game");
        npc.transform.position = Find("player0").transform.position;
        Frames(1);
        Assert.Equal(new[] { 0f, 0f }, new[] { Bike(0).m_speed, npc.m_speed });
        Assert.Contains("摩托碰撞", Output.ToString());
    }

    // What the bike's item left behind: a missile or its explosion, a bomb, or the boost.
    static bool Used(moto bike, int item)
    {
        // Item 3 is the boost and shows as boost time left. Items 1 and 2 leave a missile or bomb
        // clone, and an explosion also counts, for an item that has already gone off.
        return item == 3 ? bike.m_add_speed_time > 0 : World.Find(item == 1 ? "missile(Clone)" : "use_boom(Clone)") || World.Find("firexplosion(Clone)");
    }

    [Fact]
    public void items_are_picked_up_or_come_from_stock_and_stop_the_bikes_they_hit()
    {
        Race();
        moto npc = null;
        // Waits up to 600 frames for any bot to hold an item.
        for (int i = 0; i < 600 && npc == null; i++)
        {
            Frames(1);
            npc = Enumerable.Range(1, 5).Select(Bike).FirstOrDefault(b => b.m_item_id > 0);
        }
        int item = 0;
        float time = npc.m_release_time;
        // Steps one frame at a time until that bot's release time grows, keeping the item it held
        // just before, for at most 220 frames.
        for (int i = 0; i < 220 && npc.m_release_time <= time; i++)
        {
            item = npc.m_item_id;
            time = npc.m_release_time;
            Frames(1);
        }
        Assert.True(npc.m_release_time > 4 && Used(npc, item));

        item_trigger pickup = (item_trigger)Object.FindObjectOfType(typeof(item_trigger));
        // The player is stopped and put on a pickup. Two frames later the pickup is destroyed, so
        // Unity's bool check reads false, but its fields can still be read.
        Bike(0).m_speed = 0;
        Find("player0").transform.position = pickup.transform.position;
        Frames(2);
        item = Bike(0).m_item_id;
        Assert.False(pickup);
        // A pickup with id 0 gives whatever item the bike drew; any other id gives exactly that
        // item.
        Assert.Equal(pickup.m_item_id == 0 ? item : pickup.m_item_id, item);
        // Items 1 to 3 show the missile, bomb and boost release buttons; index 0 is never reached
        // because item is above 0.
        Assert.True(Active(new[] { "", "m_release_missile", "m_release_boom", "m_release_upspeed" }[item]));
        Run("click autodrome release_item");
        Assert.True(Bike(0).m_item_id == 0 && Used(Bike(0), item));

        // Buying a boost from stock starts up to 2 s of boost and leaves 2 in m_item_2.
        Click("autodrome", "buy_upspeed");
        Assert.InRange(Bike(0).m_add_speed_time, 1.8f, 2);
        Assert.Equal(2, App.m_item_2);

        Frames(300);
        // 300 frames later a missile bought from stock leaves the button at 2. Exactly one missile
        // belongs to player 0.
        Run("click autodrome buy_missile");
        Assert.Equal("2", Text("m_buy_missile/Label"));
        item_missile mine = Object.FindObjectsOfType(typeof(item_missile)).Cast<item_missile>().Single(m => m.m_player_id == 0);
        Frames(2);
        Assert.True(Bike(0).m_speed > 10);
        // The missile is followed for up to 300 frames until it is destroyed, leaving an explosion
        // behind.
        for (int i = 0; i < 300 && mine; i++) Frames(1);
        Assert.False(mine);
        Assert.NotNull(World.Find("firexplosion(Clone)"));
        App.m_item_0 = 0;
        // With no bombs in stock, the bomb button opens the item shop instead.
        Click("autodrome", "buy_bomb");
        Assert.True(Active("m_item_shop"));
    }

    [Fact]
    public void pause_resume_restart_menu_and_sound()
    {
        Race();
        Frames(160);
        Bike(0).m_item_id = 1;
        // Releasing item 1 just before pausing puts a live missile in the paused world.
        Run("click autodrome release_item", "click autodrome pause_game", "frames 2");
        Assert.True(Active("pause_panel") && !Active("main_panel"));
        string time = Text("m_time_label");
        Vector3 missile = World.Find("missile(Clone)").transform.position;
        // Ten paused frames leave both the race clock and the missile exactly where they were.
        Frames(10);
        Assert.Equal(time, Text("m_time_label"));
        Assert.Equal(missile, World.Find("missile(Clone)").transform.position);
        Click("autodrome", "return_game");
        // Escape also pauses the race.
        Run("key Escape", "frames 2");
        Assert.True(Active("pause_panel"));
        Click("autodrome", "return_game");
        Click("autodrome", "sound_game");
        Assert.Equal("OFF", Text("m_sound_label"));
        Assert.Equal(0, AudioListener.volume);
        // Restart puts the player at rest behind the start line (z < 0), and the menu button
        // returns to the garage.
        Click("autodrome", "restart_game");
        Assert.Equal(0, Bike(0).m_speed, 1);
        Assert.True(Find("player0").transform.position.z < 0);
        Click("autodrome", "select_menu");
        Until("select", 5);
    }

    [Fact]
    public void the_last_lap_is_announced_and_the_race_ends_with_a_reward_by_place()
    {
        Race();
        bool last = false;
        // Runs up to 3000 frames while the track scene stays, noting whether the last-lap banner
        // ever showed.
        for (int i = 0; i < 3000 && Application.loadedLevelName == "track_0"; i++)
        {
            Frames(1);
            last |= Application.loadedLevelName == "track_0" && Active("m_last");
        }
        Assert.True(last);
        Until("account", 5);
        int place = App.m_now_ranking;
        // The reward is 300 / place for the first three places (300, 150, 100) and 0 below that.
        Assert.Equal(place > 3 ? 0 : 300 / place, App.m_now_gold);
        Assert.True(App.m_now_score > 20);
    }

    [Fact]
    public void results_show_and_save_place_coins_time_stars_and_unlock_the_next_track()
    {
        // The iPhone platform makes the result go to the leaderboard.
        Race(RuntimePlatform.IPhonePlayer);
        Frames(80);
        // After 80 frames every bot is stopped, so the player finishes first.
        for (int i = 1; i < 6; i++) Bike(i).m_max_speed = Bike(i).m_speed = 0;
        Until("account");
        Frames(1);
        Assert.Equal("1", Text("account/m_ranking_label"));
        Assert.Equal("300", Text("account/m_gold_label"));
        Assert.Equal(App.get_time_text_min(App.m_now_score), Text("account/m_time_label"));
        // A first win gives a new best and three stars.
        Assert.True(Active("m_new_top") && Active("star03") && !Active("hstar03"));
        Assert.Equal("Congratulation!\nYou can run on the next Track!", Text("m_unlock_label"));
        Assert.NotNull(Find("m_pos_tag").transform.FindChild("motuo_c_01(Clone)"));
        // The leaderboard score is the race time in hundredths, cut to a long.
        Assert.Contains("leaderboard com.quabeza.com.map0: " + (long)(App.m_now_score * 100), Output.ToString());
        Start(data: Data);
        // After a restart: 3000 + 300 = 3300 coins, track 1 selected and unlocked, and three stars
        // on track 0.
        Assert.Equal(new object[] { 3300, 1, 3, 1 }, new object[] { App.m_gold, App.m_select_map, App.m_top_star[0], App.m_autodrome[1] });
        Assert.True((float)App.m_top_score[0] > 20);
    }

    [Fact]
    public void ranking_list_shows_ten_rows_and_the_player()
    {
        Start();
        App.m_score = 12000;
        App.m_now_ranking = 2;
        // The account scene is loaded directly with a score of 12000 at second place.
        App.load_scene("account");
        Frames(3);
        Click("account", "ranking_list");
        Assert.True(Active("m_account_list") && !Active("m_account_over"));
        // Ten fixed rows run from Speedy with 50000 to Rookie. Row 11 is the player, 8th, with the
        // player's own score.
        Assert.Equal(new[] { "1", "Speedy", "50000" }, new[] { "no", "name", "sorce" }.Select(n => Text("list_1/" + n)));
        Assert.Equal("Rookie", Text("list_10/name"));
        Assert.Equal(new[] { "8", "Player", "12000" }, new[] { "no", "name", "sorce" }.Select(n => Text("list_11/" + n)));
        Click("account", "hide_list");
        Assert.True(Active("m_account_over"));

        // On iPhone the list panel stays shut and the platform leaderboard is shown instead.
        Start(RuntimePlatform.IPhonePlayer);
        App.load_scene("account");
        Frames(3);
        Click("account", "ranking_list");
        Assert.False(Active("m_account_list"));
        Assert.Contains("leaderboard shown", Output.ToString());
    }

    [Fact]
    public void results_buttons()
    {
        Start();
        App.m_now_ranking = 2;
        App.load_scene("account");
        Frames(3);
        // Second place opens the buy-bike guide.
        Assert.True(Active("ShowGuid_BuyMoto"));
        // Buy unlocks bike 1 from the 3000 coins and records in PlayerPrefs that the guide was
        // shown.
        Click("account", "Buy");
        Assert.Equal(1, (int)App.m_moto[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("Guid_show"));
        Click("account", "Share");
        Click("account", "More");
        Click("account", "Rate");
        Assert.Contains("payment: share", Output.ToString());
        Assert.Contains("ad: link moregame", Output.ToString());
        Assert.Contains("ad: interstitial gameexit", Output.ToString());
        App.m_gold = 0;
        App.m_moto[1] = 0;
        App.m_now_ranking = 2;
        // Clearing Has_show lets the guide show again. With no coins and bike 1 locked, Buy turns
        // to the get-coins guide.
        autodrome.Has_show = false;
        App.load_scene("account");
        Frames(3);
        Click("account", "Buy");
        Assert.True(Active("ShowGuid_GetCoins"));
        // Back returns to the garage, where the online guide shows until the online screen is
        // opened.
        Click("account", "Back");
        Until("select", 5);
        Frames(1);
        Assert.True(Active("Guid_Net"));
        Click("moto_show", "show_net");
        Assert.False(Active("Guid_Net"));

        Start(data: Data);
        // With JumpToSelect set on the saved folder, closing the guide and continuing reaches the
        // garage without the online guide.
        autodrome.JumpToSelect = true;
        App.load_scene("account");
        Frames(3);
        Click("account", "Close_buyMoto");
        Assert.False(Active("ShowGuid_BuyMoto"));
        Click("account", "continue_game");
        Until("select", 5);
        Frames(1);
        Assert.False(Active("Guid_Net"));
    }

    [Fact]
    public void payment_results_reach_the_handle_object()
    {
        Start();
        Frames(1);
        PaymentSDK.getInstance.doCharge(4);
        // Charge 4 answers unpaid. The handler's resultStr records result 2 with index 4, and
        // getResult(4) reads failed.
        Assert.Equal("  charge_result:2  charge_index:4  point_num:0", Field(Find("Pay_HFF").GetComponent<JoyUnitySdkDemo>(), "resultStr"));
        Assert.Equal(PaymentResultCode.PAYMENT_FAILED, PaymentSDK.getInstance.getResult(4));
        // A result sent straight to handleResult as "1,2,5" is written as result, index and
        // points.
        Run("click Pay_HFF handleResult 1,2,5");
        Assert.Equal("  charge_result:1  charge_index:2  point_num:5", Field(Find("Pay_HFF").GetComponent<JoyUnitySdkDemo>(), "resultStr"));
        Assert.True(PaymentSDK.getInstance.isMusic());
        Assert.False(PaymentSDK.getInstance.haveMoreGame());
    }

    [Fact]
    public void widgets_blink_shake_hide_follow_and_name()
    {
        Race();
        Frames(2);
        Assert.False(Active("m_last"));
        // With a blink time of 0.5 the last-lap banner is still on after five frames and off after
        // thirteen.
        Find("m_last").GetComponent<san>().m_time = 0.5f;
        Find("m_last").SetActive(true);
        Frames(5);
        Assert.True(Active("m_last"));
        Frames(8);
        Assert.False(Active("m_last"));
        Find("m_camera_speedline").SetActive(true);
        Frames(1);
        Vector3 shake = Find("m_camera_speedline").transform.localPosition;
        // The speed-line camera shakes on x by no more than 0.05.
        Assert.True(shake.x != 0 && System.Math.Abs(shake.x) <= 0.05f);

        Click("autodrome", "select_menu");
        Until("select", 5);
        float alpha = Sprite("m_free_button").alpha;
        Frames(5);
        // The free button's alpha drops by 0.25 over five frames.
        Assert.Equal(alpha - 0.25f, Sprite("m_free_button").alpha, 3);
        // The garage name label follows m_player_id on the next frame.
        App.m_player_id = "Kim";
        Frames(1);
        Assert.Equal("Kim", Text("player_id"));
    }
}
