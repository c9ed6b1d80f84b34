using UnityEngine;

public class ShowYellowBtn : MonoBehaviour {

    private UISprite sp;
    private float l_a;
    private bool add_plus;
	// Use this for initialization
	void Start () {
        sp = transform.GetComponent<UISprite>();
        l_a = sp.alpha;
        add_plus = l_a > 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
        if (add_plus)
        {
            l_a -= Time.deltaTime;
            if (l_a < 0)
            {
                l_a = 0;
                add_plus = false;
            }
            sp.alpha = l_a;
            
        }
        else
        {
            l_a+=Time.deltaTime;
            if (l_a > 1)
            {
                l_a = 1;
                add_plus = true;
            }
            sp.alpha = l_a;
        }
	}
}
