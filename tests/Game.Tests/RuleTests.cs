// The rules the jobs rest on: results, race ranking and rewards, bikes, items, the player's
// state and the payment results.
using com.joymeng.PaymentSdkV2;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    /// <summary>
    /// Writes a result straight into the account scene: the place and the race time in seconds,
    /// then three frames for it to load and record.
    /// </summary>
    static void Results(int place, float time)
    {
        App.m_now_ranking = place;
        App.m_now_score = time;
        App.load_scene("account");
        Frames(3);
    }

    [Fact]
    public void Results_keep_the_best_stars_and_time_and_unlock_only_a_locked_next_track_on_first_place()
    {
        Start();
        // The first result on track 0 is second in 80 s: best 80, two stars, track 1 still locked,
        // and no earlier best to show.
        Results(2, 80);
        Assert.Equal(new object[] { 80f, 2, 0 }, new[] { App.m_top_score[0], App.m_top_star[0], App.m_autodrome[1] });
        Assert.Equal("", Text("m_top_label"));
        // A worse third at 90 s keeps 80 s and two stars. The label shows the kept best, 1:20.00,
        // and there is no new-best mark.
        Results(3, 90);
        Assert.Equal(new object[] { 80f, 2 }, new[] { App.m_top_score[0], App.m_top_star[0] });
        Assert.Equal("1:20.00", Text("m_top_label"));
        Assert.False(Active("m_new_top"));
        // A first at 70 s sets the best to 70 and stars to three, and unlocks and selects track 1.
        Results(1, 70);
        Assert.Equal(new object[] { 70f, 3, 1, 1 }, new[] { App.m_top_score[0], App.m_top_star[0], App.m_autodrome[1], App.m_select_map });

        // With track 1 already open, another first leaves the selection at 0 with no unlock text.
        // With 5 selected, the selection stays 5.
        App.m_select_map = 0;
        Results(1, 75);
        Assert.Equal(0, App.m_select_map);
        Assert.Equal("", Text("m_unlock_label"));
        App.m_select_map = 5;
        Results(1, 75);
        Assert.Equal(5, App.m_select_map);
    }

    /// <summary>
    /// Sets the laps and way points of all six bikes, runs one frame, and returns the player's
    /// shown place.
    /// </summary>
    static int Rank(int[] counts, int[] points)
    {
        for (int i = 0; i < 6; i++)
        {
            Bike(i).m_count = counts[i];
            Bike(i).m_point_id = points[i];
        }
        Frames(1);
        return int.Parse(Text("m_ranking_label"));
    }

    [Fact]
    public void Race_ranks_by_laps_then_way_point_then_distance_to_the_next_point()
    {
        Race();
        Frames(80);
        // One lap against none is first. Two bikes on two laps put the player third. On the same
        // lap, bike 1 at point 6 beats point 5, so the player is second.
        Assert.Equal(1, Rank(new[] { 1, 0, 0, 0, 0, 0 }, new[] { 2, 9, 9, 9, 9, 9 }));
        Assert.Equal(3, Rank(new[] { 1, 2, 2, 0, 0, 0 }, new[] { 9, 2, 2, 9, 9, 9 }));
        Assert.Equal(2, Rank(new[] { 0, 0, -1, -1, -1, -1 }, new[] { 5, 6, 9, 9, 9, 9 }));
        // At the same point, the ranking goes by distance to the target at x = 20. The player at 0
        // is 20 away against bike 1's 10, so second; moved to 15 it is 5 away, so first.
        Bike(0).transform.position = new Vector3(0, 0.8f, 0);
        Bike(1).transform.position = new Vector3(10, 0.8f, 0);
        Bike(0).m_target_pos = Bike(1).m_target_pos = new Vector3(20, 0.8f, 0);
        Assert.Equal(2, Rank(new[] { 0, 0, -1, -1, -1, -1 }, new[] { 5, 5, 9, 9, 9, 9 }));
        Bike(0).transform.position = new Vector3(15, 0.8f, 0);
        Bike(0).m_target_pos = Bike(1).m_target_pos = new Vector3(20, 0.8f, 0);
        Assert.Equal(1, Rank(new[] { 0, 0, -1, -1, -1, -1 }, new[] { 5, 5, 9, 9, 9, 9 }));
    }

    /// <summary>
    /// Clears the end time and arrival, then gives bikes 1 to place-1 nine laps and the rest none,
    /// against the player's five. Setting m_arrive to 2 finishes the race within one frame.
    /// </summary>
    static int Reward(int place, int network)
    {
        autodrome.GetInstance().m_end_time = 0;
        Bike(0).m_arrive = 0;
        int[] counts = { 5, 9, 9, 0, 0, 0 };
        for (int i = 1; i < place; i++) counts[i] = 9;
        for (int i = place; i < 6; i++) counts[i] = 0;
        Rank(counts, new int[6]);
        App.m_network = network;
        Bike(0).m_arrive = 2;
        Frames(1);
        Assert.Equal(place, App.m_now_ranking);
        Assert.Equal("account", App.m_load_name);
        return App.m_now_gold;
    }

    [Fact]
    public void Race_reward_goes_by_place_to_the_third_and_by_the_room_online()
    {
        Race();
        Frames(80);
        // Offline, first pays 300 and third 300 / 3 = 100, and fourth pays nothing. Online room 2
        // pays 1000 for first and 500 for second, and nothing for fifth.
        Assert.Equal(300, Reward(1, 0));
        Assert.Equal(100, Reward(3, 0));
        Assert.Equal(0, Reward(4, 0));
        Assert.Equal(1000, Reward(1, 2));
        Assert.Equal(500, Reward(2, 2));
        Assert.Equal(0, Reward(5, 2));
    }

    [Fact]
    public void Npc_speeds_follow_the_rising_difficulty_after_three_stars_capped_at_20()
    {
        // Three stars on track 0 raise the difficulty by one when a race loads, so 19 becomes 20.
        // A second load keeps it at the cap of 20.
        Start();
        App.m_top_star[0] = 3;
        App.m_nandu = 19;
        App.m_select_moto = 1;
        App.load_scene("track_0");
        Frames(4);
        Assert.Equal(20, App.m_nandu);
        // With bike 1 selected, the bots' top speeds fall within about ±10% of 32.
        for (int i = 1; i < 6; i++) Assert.InRange(Bike(i).m_max_speed, 32 * 0.895f, 32 * 1.095f);
        App.load_scene("track_0");
        Frames(4);
        Assert.Equal(20, App.m_nandu);
        for (int i = 1; i < 6; i++) Assert.InRange(Bike(i).m_max_speed, 32 * 0.9f, 32 * 1.1f);
    }

    [Fact]
    public void Bikes_count_way_points_and_laps_and_only_the_player_arrives_on_the_last_point_or_after_a_lap()
    {
        Race();
        Frames(80);
        moto player = Bike(0);
        player.m_point_id = 19;
        player.m_count = 0;
        // Crossing point_01 from point 19 wraps m_point_id to 0 and adds a lap.
        player.transform.position = Find("point_01").transform.position + new Vector3(0, 0.8f, 0);
        Frames(1);
        Assert.Equal(new[] { 0, 1 }, new[] { player.m_point_id, player.m_count });

        player.m_count = 0;
        player.m_point_id = 5;
        // arrive at point 5 on lap 0 does nothing. At point 19 it sets 1 and shows the last-lap
        // banner. After one lap it sets 2, and a bot's arrive leaves it at 0.
        player.arrive();
        Assert.Equal(0, player.m_arrive);
        player.m_point_id = 19;
        player.arrive();
        Assert.Equal(1, player.m_arrive);
        Assert.True(Active("m_last"));
        player.m_point_id = 3;
        player.m_count = 1;
        player.arrive();
        Assert.Equal(2, player.m_arrive);
        Bike(2).m_point_id = 19;
        Bike(2).arrive();
        Assert.Equal(0, Bike(2).m_arrive);
    }

    [Fact]
    public void Bombs_pass_their_own_bike_and_stop_another()
    {
        Race();
        Frames(80);
        // Every bike is stopped, and bike 2 sits where its own bomb is made.
        for (int i = 0; i < 6; i++) Bike(i).m_max_speed = Bike(i).m_speed = 0;
        Find("player2").transform.position = new Vector3(0, 0.8f, 0);
        GameObject boom = (GameObject)Object.Instantiate(Resources.Load("unit/use_boom"), new Vector3(0, 0, 0), new Quaternion());
        boom.GetComponent<boom_trigger>().m_player_id = 2;
        Frames(1);
        // One frame later the bomb still exists, with its owner id changed to 100.
        Assert.Equal(100, boom.GetComponent<boom_trigger>().m_player_id);
        Find("player1").transform.position = new Vector3(0, 0.8f, 0);
        Frames(1);
        // Bike 1 driving onto the bomb destroys it, stops bike 1 and leaves an explosion that is
        // gone within 22 frames.
        Assert.False(boom);
        Assert.Equal(0, Bike(1).m_speed);
        Assert.NotNull(World.Find("firexplosion(Clone)"));
        Frames(21);
        Assert.Null(World.Find("firexplosion(Clone)"));
    }

    [Fact]
    public void Fuel_comes_back_for_the_time_away_up_to_a_full_tank()
    {
        Start();
        long now = App.get_tick();
        App.m_mass = 2;
        // 650 s past due gives one refill at the due time and two more at +300 and +600, so 2 → 5.
        // The next refill falls at -650 + 900 = now + 250.
        App.m_time = now - 650;
        Frames(1);
        Assert.Equal(5, App.m_mass);
        Assert.Equal(now + 250, App.m_time);
        App.m_mass = 9;
        // 10000 s away only fills the tank to its limit of 10.
        App.m_time = now - 10000;
        Frames(1);
        Assert.Equal(10, App.m_mass);
    }

    [Fact]
    public void The_save_holds_all_progress_and_time_texts_read_as_the_screens_show_them()
    {
        Start();
        App.m_gold = 123; App.m_score = 456; App.m_mass = 7; App.m_time = 99999;
        App.m_item_0 = 1; App.m_item_1 = 2; App.m_item_2 = 4; App.m_sound = 0; App.m_controller = 1;
        App.m_shijiao = 1; App.m_nandu = 5; App.m_review_num = 6; App.m_ad = 0; App.m_player_id = "Neo";
        App.m_select_moto = 2; App.m_select_dir = 3; App.m_select_map = 4;
        App.m_moto[2] = 4; App.m_dir[5] = 1; App.m_autodrome[5] = 1; App.m_top_star[3] = 2; App.m_top_score[3] = 61.25f;
        // Every saved field is set to a distinct value, saved, and read back after a restart on
        // the same folder.
        App.save();
        Start(data: Data);
        Assert.Equal(new object[] { 123, 456, 7, 99999L, 1, 2, 4, 0, 1, 1, 5, 6, 0, "Neo", 2, 3, 4, 4, 1, 1, 2, 61.25f },
            new object[] { App.m_gold, App.m_score, App.m_mass, App.m_time, App.m_item_0, App.m_item_1, App.m_item_2,
                App.m_sound, App.m_controller, App.m_shijiao, App.m_nandu, App.m_review_num, App.m_ad, App.m_player_id,
                App.m_select_moto, App.m_select_dir, App.m_select_map, App.m_moto[2], App.m_dir[5], App.m_autodrome[5],
                App.m_top_star[3], App.m_top_score[3] });

        // 83.456 s reads as 1:23.45, with the hundredths cut rather than rounded. -125 s reads as
        // 02:05 and 600 s as 10:00.
        Assert.Equal("1:23.45", App.get_time_text_min(83.456f));
        Assert.Equal("0:00.00", App.get_time_text_min(0));
        Assert.Equal("02:05", App.get_time_text(-125));
        Assert.Equal("10:00", App.get_time_text(600));
    }

    [Fact]
    public void A_paid_result_unlocks_bikes_riders_fuel_packs_tracks_and_race_items()
    {
        Garage();
        Click("select_moto_3", "select_click");
        // Paid results: id 0 unlocks bike 3, id 9 unlocks bike 2 and rider 2, id 5 unlocks rider
        // 4, and id 7 adds one fuel.
        Paid("moto_show", "buy", 0);
        Assert.Equal(1, (int)App.m_moto[3]);
        Click("moto_show", "buy_libao_0");
        Paid("moto_show", "double_ok", 9);
        Assert.Equal(new object[] { 1, 1 }, new[] { App.m_moto[2], App.m_dir[2] });
        Click("moto_show", "show_directer");
        Click("select_dir_4", "select_click");
        Paid("moto_show", "buy", 5);
        Assert.Equal(1, (int)App.m_dir[4]);
        App.m_mass = 5;
        App.m_time = App.get_tick() + 300;
        Paid("moto_show", "buy_1_qiyou", 7);
        Assert.Equal(6, App.m_mass);
        // Id 11 unlocks tracks 1 to 3 and sets m_item_0 to 23.
        Paid("moto_show", "buy_one", 11);
        Assert.Equal(new object[] { 1, 1, 1, 23 }, new[] { App.m_autodrome[1], App.m_autodrome[2], App.m_autodrome[3], App.m_item_0 });

        App.load_scene("track_0");
        Frames(4);
        App.m_item_1 = 0;
        // In a race, buying a missile with none in stock opens the item shop. Id 13 gives 10
        // missiles, and they are still there after a restart.
        Click("autodrome", "buy_missile");
        Paid("m_item_shop", "item_0", 13);
        Assert.Equal(10, App.m_item_1);
        Assert.Equal("10", Text("m_buy_missile/Label"));
        Start(data: Data);
        Assert.Equal(10, App.m_item_1);
    }
}
