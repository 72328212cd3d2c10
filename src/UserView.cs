using UnityEngine;

/// <summary>
/// The lobby's own user panel: name, avatar and rank. The rank is asked for once the panel starts.
/// </summary>
public class UserView : UserViewBase
{
    public UILabel username;
    public UI2DSprite avatar;
    public UILabel rank;

    public override void Start()
    {
        base.Start();
        ExecuteUpdateRank();
    }

    public override void Bind()
    {
        base.Bind();
        this.BindProperty(() => User._usernameProperty, usernameChanged);
        this.BindProperty(() => User._avatarIndexProperty, avatarIndexChanged);
        this.BindProperty(() => User._rankProperty, rankChanged);
    }

    public virtual void usernameChanged(string value)
    {
        username.text = value;
    }

    public virtual void avatarIndexChanged(int value)
    {
        avatar.sprite2D = Resources.Load("avatar_" + value, typeof(Sprite)) as Sprite;
    }

    public virtual void rankChanged(string value)
    {
        rank.text = value == string.Empty ? string.Empty : "Classement : " + value;
    }
}
