// Stand-in for the NGUI interface kit (global namespace, as NGUI has it): widgets, labels,
// sprites, panels, check boxes, spring panels and NGUITools, holding only the values the game's
// scripts set and read; a spring panel also moves its object. Nothing is drawn; the host prints
// them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public int depth;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas
{
    public class Sprite
    {
        public Rect inner;
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1;
    /// <summary>The art is a blank placeholder: an empty sprite.</summary>
    public UIAtlas.Sprite GetAtlasSprite() { return new UIAtlas.Sprite(); }
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    /// <summary>Moves its object to target at once, where NGUI springs there.</summary>
    void Update() { transform.localPosition = target; }
}

public static class NGUITools
{
    public static float soundVolume = 1;
}
