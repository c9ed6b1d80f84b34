/*
 * Runs one race scene. The first Update that is not blocked by a pause, shop or coin panel does a
 * single setup: it reads waypoints and start markers from the scene by name, spawns the player and
 * NPC bikes, and scatters pickups. After that, each frame drives the countdown, race timer, player
 * ranking, minimap markers and speedometer. Shared settings and counters live on sys.app: selected
 * map and bike, item counts, network mode and queued messages. Index 0 of m_motos is the player,
 * and m_unit_points holds one marker per bike at the same index. Finishing two laps writes the
 * reward to sys.app and starts a two-second fade before the loading scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Linq;

public class autodrome : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it holds whichever instance woke last.
	/// </summary>
	public static autodrome m_autodrome;
	public static bool JumpToSelect = false;
	public static bool JumpToSelect_JustOne = false;

	public static bool Has_show = false;

	/// <summary>
	/// Divisor from world x/z to minimap local position; for example, world x 200 with size 2 puts
	/// the marker at 100.
	/// </summary>
	public float m_minmap_size = 1;
	public GameObject AddCoin_OBJ;
	public float m_time;
	/// <summary>
	/// Holds the transforms star_0 to star_2 from the results panel, added even when a lookup
	/// returns null.
	/// </summary>
	public ArrayList m_star = new ArrayList();
	/// <summary>
	/// Bike objects in spawn order, with the player at index 0.
	/// </summary>
	public ArrayList m_motos;
	public UILabel m_ranking_label;
	public UILabel m_speed_label;
	public UILabel m_quan_label;
	public UILabel m_time_label;
	public UILabel m_start_time_label;
	public UISprite m_speed_sprite;
	public UIPanel m_map_panel;
	public UILabel m_gold_label;
	public UISprite m_win_sprite;
	public UISprite m_lose_sprite;
	/// <summary>
	/// Minimap markers, one per bike at the same index as m_motos, so restart_game and Update can
	/// pair them by index.
	/// </summary>
	public ArrayList m_unit_points;
	public ArrayList m_items;
	public UILabel accouts_time;
	public UILabel accouts_top_time;
	public UILabel accouts_gold;
	public UIPanel accouts_panel;
	public UIPanel main_panel;
	public UIPanel pause_panel;
	public UIPanel m_buy_bomb;
	public UIPanel m_buy_missile;
	public UIPanel m_buy_upspeed;
	public UILabel m_input_label;
	public UILabel m_sound_label;
	public UIPanel m_back_panel;
	public GameObject m_release_boom;
	public GameObject m_release_upspeed;
	public GameObject m_release_missile;
	/// <summary>
	/// Guard that makes restart_autodrome run only once; Start clears it.
	/// </summary>
	public bool m_restart_autodrome;
	public ArrayList m_player_names = new ArrayList();
	/// <summary>
	/// Player place shown last frame; it is also the divisor of the finish reward.
	/// </summary>
	int m_ranking = 0;
	/// <summary>
	/// Seconds since the countdown began; 0 together with an empty m_unit_points triggers marker
	/// creation.
	/// </summary>
	public float m_start_time = 0;
	/// <summary>
	/// Seconds left before leaving the scene after the finish; while positive, Update only fades
	/// and counts down.
	/// </summary>
	public float m_end_time = 0;
	public ArrayList m_points;
	public UISprite m_left_button;
	public UISprite m_right_button;
	public GameObject m_cam;
	public UISprite m_last;
	public UISprite m_not_gold;

	public GameObject m_camera_speedline;
	public AudioSource m_mus;
	public AudioSource m_sound;

	public GameObject m_item_shop;

	public static autodrome GetInstance(){
		return m_autodrome;
	}
	public void Awake() {
		m_autodrome = this;
	}

	/// <summary>
	/// Stores the target scene name on sys.app before switching to the loading scene.
	/// </summary>
	public void select_menu() {
		sys.app.m_load_name = "select";
		Application.LoadLevel("loading");
	}

	void Start () {
		// Clearing the guard lets the first unblocked Update run the race setup.
		m_restart_autodrome = false;
		m_cam = GameObject.Find("Camera");
	}
	
	/// <summary>
	/// Copies the three stored item counters onto the labels of the buy buttons.
	/// </summary>
	public void update_item(){
		m_buy_bomb.transform.FindChild("Label").GetComponent<UILabel>().text = sys.app.m_item_0.ToString();
		m_buy_missile.transform.FindChild("Label").GetComponent<UILabel>().text = sys.app.m_item_1.ToString();
		m_buy_upspeed.transform.FindChild("Label").GetComponent<UILabel>().text = sys.app.m_item_2.ToString();
	}
	
	/// <summary>
	/// Uses one stored bomb. With none left it opens the shop instead, and Update then stops the
	/// race while the shop is shown. The player's item id is set to 2 before release_item, which
	/// fires it at once.
	/// </summary>
	void buy_bomb(){
		//无炸弹了
		if(sys.app.m_item_0 <= 0){
			//不做操作
			m_item_shop.SetActive(true);
			return;
		}
		sys.app.m_item_0 --;
		GameObject moto = m_motos[0] as GameObject;
		moto.GetComponent<moto>().m_item_id = 2;
		moto.GetComponent<moto>().release_item();
		sys.app.save();
		update_item();
	}
	
	/// <summary>
	/// Same flow as buy_bomb, but with item counter 1 and item id 1.
	/// </summary>
	void buy_missile(){
		//无炸弹了
		if(sys.app.m_item_1 <= 0){
			//不做操作
			m_item_shop.SetActive(true);
			return;
		}
		sys.app.m_item_1 --;
		GameObject moto = m_motos[0] as GameObject;
		moto.GetComponent<moto>().m_item_id = 1;
		moto.GetComponent<moto>().release_item();
		sys.app.save();
		update_item();
	}
	
	/// <summary>
	/// Same flow as buy_bomb, but with item counter 2 and item id 3.
	/// </summary>
	void buy_upspeed(){
		//无炸弹了
		if(sys.app.m_item_2 <= 0){
			//不做操作
			m_item_shop.SetActive(true);
			return;
		}
		sys.app.m_item_2 --;
		GameObject moto = m_motos[0] as GameObject;
		moto.GetComponent<moto>().m_item_id = 3;
		moto.GetComponent<moto>().release_item();
		sys.app.save();
		update_item();
	}

	/// <summary>
	/// Shows the on-screen steering buttons for controller mode 1 and hides them for mode 0; other
	/// values leave them as they are. The activeSelf checks keep the per-frame call from toggling
	/// them again.
	/// </summary>
	void update_config(){
		if(sys.app.m_controller == 1){
			if(!m_left_button.gameObject.activeSelf){
				m_left_button.gameObject.SetActive(true);
				m_right_button.gameObject.SetActive(true);
			}
		}
		if(sys.app.m_controller == 0){
			if(m_left_button.gameObject.activeSelf){
				m_left_button.gameObject.SetActive(false);
				m_right_button.gameObject.SetActive(false);
			}
		}
	}

	void controller_right(){
		GameObject moto = m_motos[0] as GameObject;
		// Steering codes on the player bike: 2 right, 1 left, 0 released.
		moto.GetComponent<moto>().m_dir = 2;
	}

	void controller_left(){
		GameObject moto = m_motos[0] as GameObject;
		moto.GetComponent<moto>().m_dir = 1;
	}

	void controller_release(){
		GameObject moto = m_motos[0] as GameObject;
		moto.GetComponent<moto>().m_dir = 0;
	}

	public void controller_game(){
		// Any positive mode flips to 0, and 0 flips to 1.
		if(sys.app.m_controller > 0)sys.app.m_controller = 0;
		else sys.app.m_controller = 1;
		update_config();
	}

	/// <summary>
	/// One-time race setup, called from Update only after the pause, shop and coin panels are
	/// closed.
	/// </summary>
	void restart_autodrome(){
		if(m_restart_autodrome == true) return;
		sys.app.play_mus();
		update_item();
		sound_show();
		update_config();
		m_restart_autodrome = true;
		m_back_panel.enabled = true;
		for(int i = 0;i < 3;i ++){
			Transform star = accouts_panel.transform.FindChild("ui_center").FindChild("back_panel").FindChild("star_"+i);
			if(star == null){
				Debug.Log("找不到");
			}
			m_star.Add(star);
		}
		m_unit_points = new ArrayList();
		m_items = new ArrayList();
		m_motos = new ArrayList();
		m_points = new ArrayList();

		//创建地图
		int point_id = 0;
		s_map t_map = sys.app.m_t_map[sys.app.m_select_map] as s_map;
		Debug.Log("start map" + sys.app.m_select_map);
		//设置地图大小和值
		m_map_panel.transform.GetChild(0).GetComponent<UISprite>().spriteName = t_map.m_minmap;
		// The size comes from the child named map, while child 0 receives the sprite and the
		// scale.
		Rect atlasSprite = m_map_panel.transform.FindChild("map").GetComponent<UISprite>().GetAtlasSprite().inner;
		m_map_panel.transform.GetChild(0).transform.localScale = new Vector3(atlasSprite.width,atlasSprite.height,1);
		// Waypoint names are the map prefix plus a two-digit number from 01: prefix p gives p01 to
		// p09, then p10. The scan stops at the first missing name, so numbering must have no gaps.
		while(true){
			point_id++;
			
			string point_name;
			if(point_id < 10){
				point_name = t_map.m_point + "0" + point_id;
			}else{
				point_name = t_map.m_point + point_id;
			}
			GameObject Point_unit = GameObject.Find(point_name);
			if(Point_unit != null){
				m_points.Add(Point_unit);
			}else{
				
				break;
			}
		}
		Debug.Log("路标点" + t_map.m_point + m_points.Count);

		m_start_time = 0;
		m_end_time = 0;
		//player
		point_id = 0;
		
		ArrayList NPC_Motos = new ArrayList();
		ArrayList NPC_Directers = new ArrayList();
		ArrayList NPC_Slots = new ArrayList();
		ArrayList NPC_Speed = new ArrayList();
		
		//网络NPC属性设置
		if (sys.app.m_network == 0)
		{
			//新增判定新手引导
			if((int)sys.app.m_top_star[sys.app.m_select_map] >= 3){
				for(int i = 0;i < 10;i ++){
					NPC_Speed.Add(UnityEngine.Random.Range(0.8f+0.005f*sys.app.m_nandu,1f+0.005f*sys.app.m_nandu));
				}
				sys.app.m_nandu += 1;
				if (sys.app.m_nandu > 20)
				{
					sys.app.m_nandu = 20;
				}
			}else{
				for(int i = 0;i < t_map.m_performance.Count;i ++){
					NPC_Speed.Add(t_map.m_performance[i]);
				}
			}
		}
		else
		{
			// Six start slots, drawn without replacement for bike placement in network mode.
			for (int i = 0; i < 6; i++)
			{
				NPC_Slots.Add(i);
			}
			// Weighted rider pool: for i from 1 to 5 it adds 1000/i copies of i-1, giving 1000
			// zeros, 500 ones, 333 twos, 250 threes and 200 fours, so low ids are drawn most
			// often.
			for (int i = 1; i < 6; i++)
			{
				for (int j = 0; j < 1000/i; j++)
				{
					NPC_Directers.Add(i-1);
				}
			}
			// Network modes 1, 2 and 3 allow bike levels up to 3, 4 and 5; any other value allows
			// only level 0.
			int network_npc_level = 0;
			if (sys.app.m_network == 1)
			{
				network_npc_level = 3;
			}
			if (sys.app.m_network == 2)
			{
				network_npc_level = 4;
			}
			if (sys.app.m_network == 3)
			{
				network_npc_level = 5;
			}
			for (int i = 0; i <= network_npc_level; i++)
			{
				// Each level i adds as many entries as the player_level_i setting says; level 4
				// adds both bike 4 and bike 7 for each count.
				for (int j = 0;j <int.Parse(sys.app.m_commons["player_level_" + i]); j++)
				{
					if (i == 4)
					{
						NPC_Motos.Add(4);
						NPC_Motos.Add(7);
					}
					else
					{
						NPC_Motos.Add(i);
					}
				}
			}

		}
		// Reseeds from the current wall-clock second, so only 60 seeds are possible.
		UnityEngine.Random.seed = System.DateTime.Now.Second;
		// Spawns one bike per start marker named swa-prefix plus index, from 0 until a marker is
		// missing. In network mode the marker is drawn from the remaining slots while any are
		// left, and this includes the player's.
		while(true){
			//新增判定新手引导
			GameObject res;
			GameObject moto_create = GameObject.Find(t_map.m_swa + point_id);
			if (sys.app.m_network > 0)
			{
				if (NPC_Slots.Count > 0)
				{
					int random_slot_id = UnityEngine.Random.Range(0,NPC_Slots.Count);
					moto_create = GameObject.Find(t_map.m_swa + (int)NPC_Slots[random_slot_id]); 
					NPC_Slots.RemoveAt(random_slot_id);
				}
			}
			// The look index is drawn below the NPC or selected bike id plus 3, then wrapped
			// modulo 7. For example, a selected bike of 5 gives 0 to 7, and 7 becomes 0. The
			// player overrides it with its own bike.
			int moto_id = 0;
			if((int)sys.app.m_top_star[sys.app.m_select_map] < 3){
				moto_id = UnityEngine.Random.Range(0,(int)t_map.m_npc_moto+3);
			}else{
				moto_id = UnityEngine.Random.Range(0,(int)sys.app.m_select_moto+3);
			}
			moto_id = moto_id % 7;
			if(point_id == 0){
				//通过老手引导
				moto_id = sys.app.m_select_moto;
				
				// Places the start flag on the minimap at the player's start.
				Transform qizi = m_map_panel.transform.FindChild("qizi");
				qizi.transform.localPosition = new Vector3(moto_create.transform.position.x/m_minmap_size,moto_create.transform.position.z / m_minmap_size,0);
			}
			s_moto t_moto = sys.app.m_t_moto[moto_id] as s_moto;
			//创建摩托车
			res = Resources.Load("moto/moto_out") as GameObject;
			
			if(moto_create == null) {
				Debug.Log("摩托创建" + point_id);
				break;
			}
			// Start markers stay in the scene but are hidden.
			moto_create.renderer.enabled = false;
			GameObject moto_obj = (GameObject)Instantiate(res,moto_create.transform.position,moto_create.transform.localRotation);
			m_motos.Add(moto_obj);
			//player
			moto_obj.name = "player" + point_id;
			moto_obj.GetComponent<moto>().restart_moto();
			moto_obj.GetComponent<moto>().m_player_id = point_id;
			if(point_id == 0){
				// Each upgrade level adds 5% to speed, control and force; base speed 100 at level
				// 4 becomes 120.
				int upspeed = (int)sys.app.m_moto[sys.app.m_select_moto];
				// The camera is parented to the player bike so it follows it.
				m_cam.transform.parent = moto_obj.transform;
				moto_obj.GetComponent<moto>().m_auto = false;
				moto_obj.GetComponent<moto>().m_max_speed = t_moto.m_speed + (t_moto.m_speed * 0.05f * upspeed);
				moto_obj.GetComponent<moto>().m_controllability = t_moto.m_controllability + (t_moto.m_controllability * 0.05f * upspeed);
				moto_obj.GetComponent<moto>().m_force = t_moto.m_force + (t_moto.m_force * 0.05f * upspeed);
				moto_obj.GetComponent<moto>().m_camera = m_cam;
				moto_obj.GetComponent<moto>().set_moto(t_moto.m_name);
				moto_obj.GetComponent<moto>().set_directer(sys.app.m_select_dir,t_moto.m_anim);
			}else{
				//新增判定新手引导
				if (sys.app.m_network == 0)
				{
					moto_obj.GetComponent<moto>().set_moto(t_moto.m_name);
					moto_obj.GetComponent<moto>().set_directer(UnityEngine.Random.Range(0,7),t_moto.m_anim);
					if((int)sys.app.m_top_star[sys.app.m_select_map] < 3){
						t_moto = sys.app.m_t_moto[t_map.m_npc_moto] as s_moto;
					}else{
						t_moto = sys.app.m_t_moto[sys.app.m_select_moto] as s_moto;
					}
					moto_obj.GetComponent<moto>().m_auto = true;
					int random = UnityEngine.Random.Range(0,NPC_Speed.Count);
					float speed = (float)NPC_Speed[random];
					moto_obj.GetComponent<moto>().m_controllability = t_moto.m_controllability * speed;
					moto_obj.GetComponent<moto>().m_max_speed = t_moto.m_speed * speed;
					moto_obj.GetComponent<moto>().m_force = t_moto.m_force * speed;
					NPC_Speed.RemoveAt(random);
				}
				else
				{
					// Network NPCs draw bike and rider from the pools without replacement and keep
					// the bike's unscaled stats. A floating name label follows each one, using
					// names indexed from 0 for bike 1.
					int NPC_moto_id = 0;
					int NPC_directer_id = 0;
					int random = UnityEngine.Random.Range(0,NPC_Motos.Count);
					int random2 = UnityEngine.Random.Range(0,NPC_Directers.Count);
					NPC_moto_id = (int)NPC_Motos[random];
					NPC_directer_id = (int)NPC_Directers[random2];
					NPC_Motos.RemoveAt(random);
					NPC_Directers.RemoveAt(random2);
					t_moto = sys.app.m_t_moto[NPC_moto_id] as s_moto;
					moto_obj.GetComponent<moto>().m_max_speed = t_moto.m_speed;
					moto_obj.GetComponent<moto>().m_controllability = t_moto.m_controllability;
					moto_obj.GetComponent<moto>().m_force = t_moto.m_force;
					moto_obj.GetComponent<moto>().set_moto(t_moto.m_name);
					moto_obj.GetComponent<moto>().set_directer(NPC_directer_id,t_moto.m_anim);
					if (point_id > 0)
					{
						GameObject res_name = Resources.Load("ui/player_name") as GameObject;
						GameObject obj_name = (GameObject)Instantiate(res_name, moto_create.transform.position, moto_create.transform.localRotation);
						obj_name.GetComponent<player_name>().m_moto = moto_obj;
						obj_name.GetComponent<player_name>().m_Camera = m_cam;
						
						obj_name.GetComponent<player_name>().m_name = (string)sys.app.m_temp_player_name[point_id-1];
					}
				}
			}
			
			point_id++;
		}
		
		// Second pass over the same waypoints hides them and gathers candidates for pickup
		// placement.
		point_id = 0;
		ArrayList items = new ArrayList();
		while(true){
			point_id++;
			
			string point_name;
			if(point_id < 10){
				point_name = t_map.m_point + "0" + point_id;
			}else{
				point_name = t_map.m_point + point_id;
			}
			GameObject Point_unit = GameObject.Find(point_name);
			if(Point_unit != null){
				Point_unit.renderer.enabled = false;
				items.Add(Point_unit);
			}else{
				
				break;
			}
		}
		//释放道具
		for(int i = 0;i < 6;i ++){
			//对应id
			int item_point = UnityEngine.Random.Range(6,items.Count-3);
			int item_id = UnityEngine.Random.Range(1,7);
			Debug.Log("道具创建" + item_point);
			GameObject Point_unit = items[item_point] as GameObject;
			GameObject item_res = null;
			Point_unit.transform.localEulerAngles = new Vector3(0f,0f,0f);
			if(item_id == 1){
				item_res = Resources.Load("unit/item_missile") as GameObject;
			}else if(item_id == 2){
				item_res = Resources.Load("unit/item_boom") as GameObject;
			}else if(item_id == 3){
				item_res = Resources.Load("unit/item_speedup") as GameObject;
			}else if(item_id > 3){
				item_res = Resources.Load("unit/item_wenhao") as GameObject;
			}
			//生成5个道具
			//设置坐标
			add_item(new Vector3(-5,0,-5),item_res,Point_unit);
			Debug.Log("道具创建" + item_id);

			add_item(new Vector3(-2.5f,0,-2.5f),item_res,Point_unit);
			Debug.Log("道具创建" + item_id);

			add_item(new Vector3(0,0,0),item_res,Point_unit);
			Debug.Log("道具创建" + item_id);

			add_item(new Vector3(2.5f,0,2.5f),item_res,Point_unit);
			Debug.Log("道具创建" + item_id);

			add_item(new Vector3(5,0,5),item_res,Point_unit);
			Debug.Log("道具创建" + item_id);
			// Removing the waypoint stops two clusters from landing on the same one.
			items.Remove(Point_unit);
		}
	}

	/// <summary>
	/// Casts straight down from 10 units above the waypoint plus the offset and spawns the pickup
	/// 0.1 above the hit. A waypoint at y 3 hitting ground at 2.5 places it at 2.6. If the ray
	/// misses, nothing spawns.
	/// </summary>
	void add_item(Vector3 _add,GameObject _res,GameObject _object){
		RaycastHit hit;  
		Vector3 temp_point = _object.transform.position;
		temp_point.y += 10;
		if(Physics.Raycast(temp_point + _add,new Vector3(0,-1,0),out hit)){
			temp_point.y = hit.point.y + 0.1f;
			temp_point += _add;
			GameObject add_result = (GameObject)Instantiate(_res);
			add_result.transform.position  = temp_point;
			m_items.Add(add_result);
		}
	}

	/// <summary>
	/// Fires the held item, clears the held id, then refreshes the buttons.
	/// </summary>
	void release_item(){
		GameObject moto = m_motos[0] as GameObject;
		moto.GetComponent<moto>().release_item();
		moto.GetComponent<moto>().m_item_id = 0;
		update_item_icon();
	}

	/// <summary>
	/// Shows only the release button that matches held id 1, 2 or 3 and hides all of them for 0;
	/// other ids change nothing.
	/// </summary>
	void update_item_icon(){
		GameObject moto = m_motos[0] as GameObject;
		if(moto.GetComponent<moto>().m_item_id == 0){
			m_release_missile.SetActive(false);
			m_release_boom.SetActive(false);
			m_release_upspeed.SetActive(false);
		}
		if(moto.GetComponent<moto>().m_item_id == 1){
			m_release_missile.SetActive(true);
			m_release_boom.SetActive(false);
			m_release_upspeed.SetActive(false);
		}
		if(moto.GetComponent<moto>().m_item_id == 2){
			m_release_missile.SetActive(false);
			m_release_boom.SetActive(true);
			m_release_upspeed.SetActive(false);
		}
		if(moto.GetComponent<moto>().m_item_id == 3){
			m_release_missile.SetActive(false);
			m_release_boom.SetActive(false);
			m_release_upspeed.SetActive(true);
		}
	}
	public void sound_show(){
		m_sound_label.text = sys.app.m_sound > 0 ? "ON" : "OFF";
		// The stored 0 or 1 is also used directly as the global volume.
		AudioListener.volume = sys.app.m_sound;
	}
	public void sound_game(){
		if(sys.app.m_sound > 0)sys.app.m_sound = 0;
		else sys.app.m_sound = 1;
		sound_show();
	}
	/// <summary>
	/// While the pause panel is shown, Update returns early, so the race and its timers stop.
	/// </summary>
	public void pause_game(){
		main_panel.gameObject.SetActive(false);
		pause_panel.gameObject.SetActive(true);
		sound_show();
	}
	public void return_game(){
		main_panel.gameObject.SetActive(true);
		pause_panel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Resets timers, panels and bikes for a rerun without rebuilding the scene. Bike i returns to
	/// start marker i by list index, not to the network slot it drew, and markers are paired with
	/// bikes by index.
	/// </summary>
	public void restart_game(){
		sys.app.play_mus();
		m_buy_bomb.gameObject.SetActive(true);
		m_buy_missile.gameObject.SetActive(true);
		m_buy_upspeed.gameObject.SetActive(true);
		//把所有数据设置
		//时间设置0
		m_time_label.text = sys.app.get_time_text_min(0);
		m_start_time = 0;
		m_time = 0;
		// Countdown text then runs 4, 3, 2, 1 as m_start_time passes 0, 1, 2 and 3, and a sound
		// plays on each change.
		m_start_time_label.text = "3";
		//所有对象位置回滚
		main_panel.gameObject.SetActive(true);
		accouts_panel.gameObject.SetActive(false);
		pause_panel.gameObject.SetActive(false);
		
		if(m_camera_speedline.activeSelf == true){
			m_camera_speedline.SetActive(false);
		}
		
		//回滚位置
		s_map t_map = sys.app.m_t_map[sys.app.m_select_map] as s_map;
		for(int i = 0;i < m_motos.Count;i ++){
			GameObject moto = m_motos[i] as GameObject;
			
			//回滚位置
			GameObject self_point  = GameObject.Find(t_map.m_swa + i);
			if(i == 0){
				moto.GetComponent<moto>().m_auto = false;
			}
			moto.transform.position = self_point.transform.position;
			moto.transform.localRotation = self_point.transform.localRotation;
			moto.GetComponent<moto>().restart_moto();
			Debug.Log("restart " + i);
			
		}
		
		for(int i = 0;i < m_motos.Count;i ++){
			GameObject point_unit = m_unit_points[i] as GameObject;
			GameObject moto = m_motos[i] as GameObject;
			Vector3 go = new Vector3(moto.transform.position.x/m_minmap_size,moto.transform.position.z / m_minmap_size,0);
			point_unit.transform.localPosition = go;
		}
		update_item_icon();
	}

	void Update () {
		//做一个通信，加油
		int i = 0;
		// Handled messages are removed without advancing the index; unknown types are kept and
		// skipped. An unlock adds 10 to one item counter, picked by its first int: 13, 14 or 15.
		while(i < sys.app.m_message.Count){
			s_message mess = sys.app.m_message[i] as s_message;
			if(mess.m_type == "unlock"){
				if((int)mess.m_ints[0] == 13){
					sys.app.m_item_1 += 10;
				}else if((int)mess.m_ints[0] == 14){
					sys.app.m_item_0 += 10;
				}else if((int)mess.m_ints[0] == 15){
					sys.app.m_item_2 += 10;
				}
				sys.app.m_message.RemoveAt(i);
				sys.app.save();
				update_item();
			}else if(mess.m_type == "updateitem"){
				sys.app.m_message.RemoveAt(i);
				sys.app.save();
				update_item();
			}else{
				i ++;
			}
		}
		// Any of these panels blocks everything below, including the first setup.
		if(pause_panel.gameObject.activeSelf == true || m_item_shop.gameObject.activeSelf == true || AddCoin_OBJ.gameObject.activeSelf == true)return;
		restart_autodrome();
		update_item_icon();
		update_config();
		if(Application.platform == RuntimePlatform.Android) {  
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))  
			{//按下系统返回键或菜单键时
				pause_game();
			}
		}  
		// After the finish, the back panel fades in at 0.5 per second, reaching full in the 2
		// seconds set at the finish, and then the loading scene starts. The early return freezes
		// the race.
		if(m_end_time > 0){
			m_end_time -= Time.deltaTime;
			if(m_back_panel.alpha < 1){
				m_back_panel.alpha += Time.deltaTime * 0.5f;
				if(!m_back_panel.enabled){
					m_back_panel.enabled = true;
				}
			}
			if(m_end_time < 0){
				Application.LoadLevel("loading");
			}
			return;
		}else{
			// Otherwise the back panel fades out at 1 per second and is disabled once alpha drops
			// below zero.
			if(m_back_panel.alpha > 0){
				m_back_panel.alpha -= Time.deltaTime;
				if(m_back_panel.alpha < 0){
					m_back_panel.enabled = false;
				}
			}
		}
		// Creates the minimap markers once. Depth is count minus index, so with 6 bikes the player
		// marker has depth 6 and draws on top.
		if(m_start_time == 0 && m_unit_points.Count == 0){
			for(int j = 0;j < m_motos.Count;j ++){
				GameObject moto = m_motos[j] as GameObject;
				if(moto == null){
					break;
				}
				GameObject unit_point;
				if(j == 0){
					unit_point = Resources.Load("ui/player_point") as GameObject;
				}else{
					unit_point = Resources.Load("ui/npc_point") as GameObject;
				}
				Vector3 go = new Vector3(moto.transform.position.x/m_minmap_size,moto.transform.position.z / m_minmap_size,0);
				GameObject unit_add = (GameObject) Instantiate(unit_point);
				unit_add.transform.parent = m_map_panel.transform;
				unit_add.transform.localScale = new Vector3(13f,13f,0);
				unit_add.transform.localPosition = go;
				unit_add.GetComponent<UISprite>().depth = m_motos.Count-j;
				m_unit_points.Add(unit_add);
			}
		}
		//读取下时间
		m_start_time += Time.deltaTime;
		if(m_start_time < 4){
			string text = (4-(int)m_start_time).ToString();
			if(text != m_start_time_label.text){
				sys.app.play_sound("sound/car3d_" + text);
				m_start_time_label.text = text;
			}
			return;
		}else if(m_start_time > 5){
			m_start_time_label.text = "";
		}else if(m_start_time_label.text != "GO"){
			sys.app.play_sound("sound/car3d_start");
			m_start_time_label.text = "GO";
			if(UnityEngine.Random.Range(0,100) < 50){
				sys.app.play_mus("sound/mus_0");
			}else{
				sys.app.play_mus("sound/mus_1");
			}
		}
		if(m_motos.Count <= 0)return;
		// The place starts at 1 and rises by one for each bike ahead of the player.
		int ranking = 1;
		Vector3 temp_pos = new Vector3();
		GameObject moto_player = m_motos[0] as GameObject;
		if(moto_player.GetComponent<moto>().m_item_id == 0){
			if(m_release_boom.gameObject.activeSelf == true){
				m_release_boom.gameObject.SetActive(false);
			}
			if(m_release_missile.gameObject.activeSelf == true){
				m_release_missile.gameObject.SetActive(false);
			}
			if(m_release_upspeed.gameObject.activeSelf == true){
				m_release_upspeed.gameObject.SetActive(false);
			}
		}
		// Two arrivals finish the race. The reward is the map reward divided by the place, zero
		// beyond third; for example, 300 at place 2 gives 150. Network mode takes it from the
		// net_reward_mode_place setting instead. This branch runs once, because m_end_time set to
		// 2 makes later frames return early.
		if(moto_player.GetComponent<moto>().m_arrive >= 2 && accouts_panel.gameObject.activeSelf == false){
			moto_player.GetComponent<moto>().m_auto = true;
			m_end_time = 2;
			s_map t_map = sys.app.m_t_map[sys.app.m_select_map] as s_map; 
			float reward_m = (float)t_map.m_reward / m_ranking;
			if(m_ranking > 3)reward_m = 0;
			if(sys.app.m_network > 0 && m_ranking <= 3){
				string net_reward = "net_reward_" + sys.app.m_network+"_"+m_ranking;
				Debug.Log(net_reward);
				reward_m = int.Parse(sys.app.m_commons[net_reward]);
			}
			sys.app.m_now_gold = (int)reward_m;
			sys.app.m_now_score = m_time;
			sys.app.m_now_ranking = m_ranking;

			sys.app.m_load_name = "account";
		}else{
			// The race time accumulates only until the player finishes.
			m_time += Time.deltaTime;
			m_time_label.text = sys.app.get_time_text_min(m_time);
		}
		// A bike counts as ahead with a higher m_count. With equal counts it needs a higher
		// waypoint id, and with the same waypoint it must be closer to its target. Equal distances
		// do not count as ahead.
		for(i = 1;i < m_motos.Count;i ++){
			GameObject moto_c = m_motos[i] as GameObject;
			if(moto_c.GetComponent<moto>().m_count > moto_player.GetComponent<moto>().m_count){
				ranking += 1;
			}else if(moto_c.GetComponent<moto>().m_count == moto_player.GetComponent<moto>().m_count){
				//如果节点是一样的
				if(moto_c.GetComponent<moto>().m_point_id > moto_player.GetComponent<moto>().m_point_id){
					ranking ++;
				}else if(moto_c.GetComponent<moto>().m_point_id == moto_player.GetComponent<moto>().m_point_id){
					//如果节点也是一样的
					//计算距离
					temp_pos = moto_player.GetComponent<moto>().m_target_pos - moto_player.GetComponent<moto>().transform.position;
					float distance_player = temp_pos.magnitude;
					
					temp_pos = moto_c.GetComponent<moto>().m_target_pos - moto_c.GetComponent<moto>().transform.position;
					
					float distance_other = temp_pos.magnitude;
					if(distance_player > distance_other){
						ranking += 1;
					}
				}
			}
		}
		for(i = 0;i < m_motos.Count;i ++){
			GameObject point_unit = m_unit_points[i] as GameObject;
			GameObject moto = m_motos[i] as GameObject;
			Vector3 go = new Vector3(moto.transform.position.x/m_minmap_size,moto.transform.position.z / m_minmap_size,0);
			point_unit.transform.localPosition = go;
		}
		float speed = moto_player.GetComponent<moto>().m_speed;
		//计算最高速带仪表的偏移
		float rotation_min = 360 - 78;
		float rotation_max = 280;
		float max_speed = moto_player.GetComponent<moto>().m_max_speed;
		// The dial angle is -280 times speed/(1.5 max) minus 36. At max speed it is about -222.7,
		// and it clamps at -318 once speed passes about 1.51 times max.
		float rotation = -rotation_max * (speed / (max_speed * 1.5f)) - 36;
		if(rotation < -rotation_min - 36){
			rotation = -rotation_min - 36;
		}
		m_speed_sprite.transform.localEulerAngles = new Vector3(0,0,rotation);
		// The displayed speed is twice the internal speed, so the speed lines turn on from an
		// internal 50.
		int speed_int = (int)(speed*2);
		if(m_camera_speedline.activeSelf == true && speed_int < 100){
			m_camera_speedline.SetActive(false);
		}else if(m_camera_speedline.activeSelf == false && speed_int >= 100){
			m_camera_speedline.SetActive(true);
		}
		
		m_speed_label.text = speed_int.ToString();
		// The lap label shows the current lap out of two until the finish.
		if(moto_player.GetComponent<moto>().m_arrive < 2){
			m_quan_label.text = (moto_player.GetComponent<moto>().m_arrive + 1).ToString() + "/2";
		}
		//持续刷新
		if(m_ranking != ranking){
			m_ranking = ranking;
			m_ranking_label.text = m_ranking.ToString();
		}
	}
}
