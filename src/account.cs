/*
 * Runs once when the results screen opens: it shows place, coins and race time, adds the coins to
 * the saved totals, updates this track's best time and stars, and unlocks the next track on a
 * first place. It then builds the bike and rider display model and saves everything. Best times
 * and coins are reported only on iPhone. The remaining methods are button handlers: they switch
 * between the result panel and a ranking list, return to track selection, or run the bike purchase
 * and get-coins prompts, which replace one another.
 */
using UnityEngine;
using System.Xml;

public class account : MonoBehaviour 
{
	public GameObject m_pos_tag;
	public GameObject m_new_top;
	public GameObject m_account_list;
	public GameObject m_account_over;
	public UILabel m_ranking_label;
	public UILabel m_gold_label;
	public UILabel m_time_label;
	public UILabel m_top_label;
	public UILabel m_unlock_label;
	public GameObject ShowGuid_BuyMoto ;
    public GameObject ShowGuid_GetCoins ;
	// Use this for initialization
	void Start () 
	{
		Adunion4Unity.Instance.showBannerAd(7);
		sys.app.play_mus("");
		m_ranking_label.text = sys.app.m_now_ranking.ToString();
		m_gold_label.text = sys.app.m_now_gold.ToString();
		m_time_label.text = sys.app.get_time_text_min(sys.app.m_now_score);
		// Coins won count twice: they are added to spendable gold and also to the total score
		// shown in the ranking list.
		sys.app.m_gold+=sys.app.m_now_gold;
		sys.app.m_score+=sys.app.m_now_gold;
		// A stored time of zero means the track has no record yet; otherwise a lower time is
		// better.
		float old_top_time = (float)sys.app.m_top_score[sys.app.m_select_map];
		m_top_label.text = sys.app.get_time_text_min(old_top_time);
		if(old_top_time ==0 || sys.app.m_now_score<old_top_time)
		{
			sys.app.m_top_score[sys.app.m_select_map] = sys.app.m_now_score;
			m_new_top.SetActive(true);
			string board_id = "com.quabeza.com.map"+sys.app.m_select_map;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// The score is sent in hundredths of a second, truncated by the cast, so 83.456 s
				// reports 8345.
				sys.app.ReportScore(board_id,(long)(sys.app.m_now_score*100));
			}
		}
		if(sys.app.m_now_gold >0)
		{
			string board_id = "com.quabeza.com.gold";
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				sys.app.ReportScore(board_id,sys.app.m_now_gold);
			}
		}
		// The old best time is read before it is overwritten, so a track's first finish leaves the
		// best-time label blank.
		if(old_top_time == 0)
		{
			m_top_label.text = "";
		}
		// Stars are four minus the place: first gives 3, third gives 1 and fourth gives 0. The
		// stored value only ever rises, keeping the best result.
		if((4-sys.app.m_now_ranking) > (int)sys.app.m_top_star[sys.app.m_select_map])
		{
			sys.app.m_top_star[sys.app.m_select_map] = 4-sys.app.m_now_ranking;
		}
		// Place 2 gives two stars, so star01 and star02 are lit and hstar03 stays hollow.
		for(int i=1 ;i<4;i++)
		{
			if(i <= (4-sys.app.m_now_ranking))
			{
				GameObject.Find("hstar0"+i).SetActive(false);
				GameObject.Find("star0"+i).SetActive(true);
			}
			else
			{
				GameObject.Find("hstar0"+i).SetActive(true);
				GameObject.Find("star0"+i).SetActive(false);
			}
		}

		if(sys.app.m_now_ranking  == 1)
		{
			int nex = sys.app.m_select_map+1;
			// A track is unlocked only if it exists and is still locked (0), and the selection
			// moves on to it.
			if(nex<sys.app.m_autodrome.Count && (int)sys.app.m_autodrome[nex] == 0)
			{
				sys.app.m_autodrome[nex] = 1;
				m_unlock_label.text = "Congratulation!\nYou can run on the next Track!";
				sys.app.m_select_map = nex;
			}
		}
		else
		{
			if(!autodrome.Has_show)
			{
				ShowGuid_BuyMoto.SetActive(true);
			}
			m_unlock_label.text = "Won first place to unlock new Track!";
		}
		// The chosen bike is loaded by name as a child of m_pos_tag, with its speedup effect
		// hidden. The rider is then attached under the bike.
		s_moto moto = sys.app.m_t_moto[sys.app.m_select_moto] as s_moto;
						GameObject prefab = Resources.Load("unit/"+moto.m_name) as GameObject;
						GameObject moto_obj = (GameObject)Instantiate(prefab);
						moto_obj.transform.parent = m_pos_tag.transform;
						moto_obj.transform.localPosition = new Vector3(0,0,0);
						moto_obj.transform.localEulerAngles = new Vector3(0,0,0);
						moto_obj.transform.FindChild("speedup").gameObject.SetActive(false);
		
						s_directer di = sys.app.m_t_directer[sys.app.m_select_dir] as s_directer;
						
						prefab = Resources.Load("directer/"+di.m_name) as GameObject;
						GameObject directer_obj = (GameObject)Instantiate(prefab);
						directer_obj.transform.parent = moto_obj.transform;
						directer_obj.transform.localPosition = new Vector3(0,0,0);
						directer_obj.transform.localEulerAngles = moto_obj.transform.localEulerAngles;
						
						// ClampForever holds the rider on the last frame of the bike's pose
						// animation.
						directer_obj.GetComponent<Animation>()[moto.m_anim].wrapMode = WrapMode.ClampForever;
    					directer_obj.GetComponent<Animation>().CrossFade(moto.m_anim);
						// Saving last persists the gold, score, best time, stars and unlock made
						// above together.
						sys.app.save();
	}
	
	public void ranking_list()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			sys.app.ShowLeaderboard();
		}
		else
		{
		
		m_account_over.SetActive(false);
		m_account_list.SetActive(true);
		// Rows 1 to 10 come from the ranking XML resource, and row i uses the (i-1)th ranking
		// element. Row 11 shows the player's own rank, id and score.
		for(int i=1;i<=11 ;i++)
		{
			GameObject g1 = GameObject.Find("list_"+i);
			Transform t_no = g1.transform.FindChild("no");
			Transform t_name = g1.transform.FindChild("name");
			Transform t_score = g1.transform.FindChild("sorce");
			if(i == 11)
			{
				t_no.GetComponent<UILabel>().text = ""+sys.app.m_self_ranking;
				t_name.GetComponent<UILabel>().text = sys.app.m_player_id;
				t_score.GetComponent<UILabel>().text = ""+sys.app.m_score;
				continue;
			}
			else
			{
				TextAsset ranking_res = Resources.Load("ranking") as TextAsset;
				XmlDocument xdoc = new XmlDocument();

				xdoc.LoadXml( ranking_res.text);
				XmlElement topM = xdoc.DocumentElement ;
                XmlNodeList rankingList = topM.SelectNodes("ranking");
				XmlElement rankingItem = (XmlElement)rankingList[i-1];
				t_no.GetComponent<UILabel>().text = rankingItem.GetAttribute("id");
				t_name.GetComponent<UILabel>().text = rankingItem.GetAttribute("name");
				t_score.GetComponent<UILabel>().text = rankingItem.GetAttribute("score");
			}
		}
		}
	}

	public void hide_list()
	{
		m_account_over.SetActive(true);
		m_account_list.SetActive(false);
	}

	public void continue_game()
	{
		Adunion4Unity.Instance.closeBannerAd();
		// m_load_name is set to "select" before the shared loading scene starts.
		sys.app.m_load_name = "select";
		Application.LoadLevel("loading");
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void Share()
    {
        PaymentSDK.getInstance.startShare("this your title", "this is your content", "");
    }
	
	void More()
	{
		Adunion4Unity.Instance.linkTo("moregame");
	}
	
	void Rate()
	{
		Adunion4Unity.Instance.showInterstitialAd("gameexit");
	}

	void Close_buyMoto() 
	{
		ShowGuid_BuyMoto.SetActive (false);
	}
	void Close_getCoin()
	{
		ShowGuid_GetCoins.SetActive (false);
	}
	
	void Buy() {
		// Only bike index 1 is offered. On success, gold is deducted, the bike is marked owned and
		// saved, and the Guid_show flag is stored so the prompt stays closed. If gold is short,
		// the get-coins prompt replaces the purchase prompt.
		s_moto moto = sys.app.m_t_moto [1] as s_moto;
		if (sys.app.m_gold >= moto.m_gold) {
			sys.app.m_gold -= moto.m_gold;
			sys.app.m_moto[1] = 1;
			sys.app.save ();
			autodrome.Has_show = true;
			PlayerPrefs.SetInt("Guid_show", 1);
			ShowGuid_BuyMoto.SetActive (false);
		}
		else
		{
			ShowGuid_BuyMoto.SetActive(false);
			ShowGuid_GetCoins.SetActive(true);
		}
	}
	void Back() {
		ShowGuid_GetCoins.SetActive (false);
		// JumpToSelect is set before leaving, and the route matches continue_game.
		autodrome.JumpToSelect = true;
		Adunion4Unity.Instance.closeBannerAd();
		sys.app.m_load_name = "select";
		Application.LoadLevel("loading");
	}
}
