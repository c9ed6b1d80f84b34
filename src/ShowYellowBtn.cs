/*
 * Pulses a UISprite's alpha between 0 and 1 at one unit per second, reversing direction at each
 * end.
 */
using UnityEngine;

public class ShowYellowBtn : MonoBehaviour {

    private UISprite sp;
    private float alpha;
    private bool fading_out;
	// Use this for initialization
	void Start () {
        sp = transform.GetComponent<UISprite>();
        alpha = sp.alpha;
        // The starting direction depends on the sprite's alpha: 0.8 fades out first, 0.3 fades in
        // first.
        fading_out = alpha > 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
        if (fading_out)
        {
            alpha -= Time.deltaTime;
            // Clamping before flipping keeps alpha within 0..1 even after a long frame.
            if (alpha < 0)
            {
                alpha = 0;
                fading_out = false;
            }
            sp.alpha = alpha;
            
        }
        else
        {
            alpha+=Time.deltaTime;
            if (alpha > 1)
            {
                alpha = 1;
                fading_out = true;
            }
            sp.alpha = alpha;
        }
	}
}
