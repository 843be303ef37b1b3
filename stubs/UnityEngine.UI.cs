// Stand-in for Unity's UI: the Text and Image components.
namespace UnityEngine.UI;

public class Text : Component
{
    string shown = "";

    public string text
    {
        get { return shown; }
        set { if (value != shown) Debug.Log(gameObject.name + ": " + value); shown = value; }
    }
}

public class Image : Component
{
    public float fillAmount;
}
