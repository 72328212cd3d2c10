// Stand-in for NGUI (the widget kit): the widgets the views set and read. Each is a component holding
// the widget's state (text, value, sprite, alpha, colour); nothing is drawn. NGUI has no namespace.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    Color _color = new Color(1f, 1f, 1f, 1f);

    /// <summary>The text as set, colour markup such as "[f8ffaf]" included.</summary>
    public string text { get; set; } = "";
    public Color color { get { return _color; } set { _color = value; } }
    /// <summary>The alpha of the colour; a property, so HOTween can tween it by name.</summary>
    public float alpha { get { return _color.a; } set { _color.a = value; } }
}

public class UIInput : MonoBehaviour
{
    string _value = "";

    /// <summary>The input that has the focus.</summary>
    public static UIInput selection;

    /// <summary>The label that shows the input's text.</summary>
    public UILabel label;

    /// <summary>The text typed; setting it also sets the label's text.</summary>
    public string value
    {
        get { return _value; }
        set
        {
            _value = value ?? "";
            if (label != null) label.text = _value;
        }
    }
}

public class UIToggle : MonoBehaviour
{
    /// <summary>Whether the box is checked.</summary>
    public bool value { get; set; }
}

public class UISprite : MonoBehaviour
{
    Color _color = new Color(1f, 1f, 1f, 1f);

    /// <summary>The name of the atlas sprite shown, such as "2_03".</summary>
    public string spriteName { get; set; } = "";
    /// <summary>The filled part, from 0 to 1.</summary>
    public float fillAmount { get; set; } = 1f;
    public Color color { get { return _color; } set { _color = value; } }
    public float alpha { get { return _color.a; } set { _color.a = value; } }
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D { get; set; }
    public float alpha { get; set; } = 1f;
}

public class UIButton : MonoBehaviour
{
    /// <summary>The sprite the button shows when neither hovered nor pressed.</summary>
    public string normalSprite { get; set; } = "";
}
