/*
 * Shows one player's details: name, avatar, rank, points, won cards and the ronda and tringa
 * markers, plus a turn highlight and a 30-second countdown ring. The base class binds nine player
 * view model properties to virtual change hooks, which the subclass overrides to update labels and
 * sprites. Start looks up the round manager view and the focus and timer children. LateUpdate then
 * polls the round manager every frame to switch the highlight and to start or stop the countdown
 * tween.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Views;
using Holoville.HOTween;

public class PlayerInfoViewViewBase : PlayerViewBase
{
    [UFToggleGroup("playerName")]
    [UFRequireInstanceMethod("playerNameChanged")]
    [HideInInspector]
    public bool _BindplayerName = true;

    [UFToggleGroup("playerID")]
    [UFRequireInstanceMethod("playerIDChanged")]
    [HideInInspector]
    public bool _BindplayerID = true;

    [UFToggleGroup("points")]
    [UFRequireInstanceMethod("pointsChanged")]
    [HideInInspector]
    public bool _Bindpoints = true;

    [UFToggleGroup("totalCards")]
    [UFRequireInstanceMethod("totalCardsChanged")]
    [HideInInspector]
    public bool _BindtotalCards = true;

    [UFToggleGroup("cardsWin")]
    [UFRequireInstanceMethod("cardsWinChanged")]
    [HideInInspector]
    public bool _BindcardsWin = true;

    [UFToggleGroup("hasRonda")]
    [UFRequireInstanceMethod("hasRondaChanged")]
    [HideInInspector]
    public bool _BindhasRonda = true;

    [UFToggleGroup("hasTringa")]
    [UFRequireInstanceMethod("hasTringaChanged")]
    [HideInInspector]
    public bool _BindhasTringa = true;

    [UFToggleGroup("avatarIndex")]
    [UFRequireInstanceMethod("avatarIndexChanged")]
    [HideInInspector]
    public bool _BindavatarIndex = true;

    [UFToggleGroup("rank")]
    [UFRequireInstanceMethod("rankChanged")]
    [HideInInspector]
    public bool _Bindrank = true;

    public PlayerInfoViewViewBase()
    {

    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<PlayerController>());
    }
    public virtual void playerNameChanged(string value)
    {

    }
    public virtual void playerIDChanged(int value)
    {

    }
    public virtual void pointsChanged(int value)
    {

    }
    public virtual void totalCardsChanged(int value)
    {

    }
    public virtual void cardsWinChanged(int value)
    {

    }
    public virtual void hasRondaChanged(bool value)
    {

    }
    public virtual void hasTringaChanged(bool value)
    {

    }
    public virtual void avatarIndexChanged(int value)
    {

    }
    public virtual void rankChanged(string value)
    {

    }
    public override void Bind()
    {
        base.Bind();

		////The playerName binding provides you a way to execute implementation when the playerName value changes.  
        ////All the binding code is handled behind the scenes with uFrame.
        if (_BindplayerName)
        {
            ViewBindings.BindProperty<string>(this, () => Player._playerNameProperty, playerNameChanged);
        }
        if (_BindplayerID)
        {
            ViewBindings.BindProperty<int>(this, () => Player._playerIDProperty, playerIDChanged);
        }
        if (_Bindpoints)
        {
            ViewBindings.BindProperty<int>(this, () => Player._pointsProperty, pointsChanged);
        }
        if (_BindtotalCards)
        {
            ViewBindings.BindProperty<int>(this, () => Player._totalCardsProperty, totalCardsChanged);
        }
        if (_BindcardsWin)
        {
            ViewBindings.BindProperty<int>(this, () => Player._cardsWinProperty, cardsWinChanged);
        }
        if (_BindhasRonda)
        {
            ViewBindings.BindProperty<bool>(this, () => Player._hasRondaProperty, hasRondaChanged);
        }
        if (_BindhasTringa)
        {
            ViewBindings.BindProperty<bool>(this, () => Player._hasTringaProperty, hasTringaChanged);
        }
        if (_BindavatarIndex)
        {
            ViewBindings.BindProperty<int>(this, () => Player._avatarIndexProperty, avatarIndexChanged);
        }
        if (_Bindrank)
        {
            ViewBindings.BindProperty<string>(this, () => Player._rankProperty, rankChanged);
        }
    }
    protected override void Apply ()
    {
        base.Apply();
        Player.Dirty = false;
    }
}
public class PlayerInfoView : PlayerInfoViewViewBase {

    public UI2DSprite avatar;
    public UILabel playerName;
    public UILabel rank;
    public UILabel points;
    public UILabel cardsWin;
    public GameObject ronda;
    public GameObject tringa;
    public GameObject focus;
    public UISprite timer;

    public RondaManagerView gameManager;
    LTDescr _lt;
    public float timeleft = 30;

    public override void Start()
    {
        base.Start();

        ronda.SetActive(false);
        tringa.SetActive(false);
        tringa.GetComponent<UISprite>().color = new Color(255, 0, 0);
        ronda.GetComponent<UISprite>().color = new Color(255, 255, 0);
        // The round manager is found through the GameObject named Main, which overrides any
        // inspector value; LateUpdate reads it every frame.
        gameManager = GameObject.Find("Main").GetComponent<RondaManagerView>();
     

        // focus and timer are also replaced by children found by name, and both start hidden until
        // LateUpdate sees this player's turn.
        focus = gameObject.transform.FindChild("focus").gameObject;
        timer = gameObject.transform.FindChild("Timer").GetComponent<UISprite>();

        focus.SetActive(false);
        timer.gameObject.SetActive(false);
    }

    public override void Awake()
    {
        base.Awake();
    
    }



    void LateUpdate ()
    {
        

        // The highlight is recomputed every frame and is on only while it is this player's turn
        // and the state is Playing.
        if (gameManager.RondaManager.whoseTurn == Player.playerID && gameManager.RondaManager.state == GameState.Playing)
        {
            focus.SetActive(true);
        }
        else
        {
            focus.SetActive(false);
        }



            // The timer starts once per turn: activating its GameObject makes the activeSelf test
            // fail on later frames, so the tween is not restarted. It also needs this player's
            // turn, the Playing state and a non-zero card count. timeleft then falls linearly from
            // 30 to 0 over 30 seconds, and UpdateTimer redraws the ring on each tween update.
            if (timer != null && !timer.gameObject.activeSelf && gameManager.RondaManager.whoseTurn == Player.playerID
                && gameManager.RondaManager.state == GameState.Playing && this.Player.totalCards != 0)
        {
            timer.gameObject.SetActive(true);
            timeleft = 30;
            HOTween.To(this, timeleft, new TweenParms()
                .Prop("timeleft", 0)
                .OnUpdate(UpdateTimer)
                .Ease(EaseType.Linear));
        }
        else if (timer != null && gameManager.RondaManager.whoseTurn != Player.playerID
            || timer != null && gameManager.RondaManager.state != GameState.Playing)
        {
             // Kill on this stops every HOTween tween that targets this component, and here that
             // is only the countdown.
             HOTween.Kill(this);
             timer.gameObject.SetActive(false);
        }
	}

    public void UpdateTimer()
    {
        // The fill is the fraction of time remaining: 15 seconds left gives 0.5, and 0 seconds
        // gives an empty ring.
        timer.fillAmount = timeleft / 30;
    }

    public override void totalCardsChanged(int value)
    {
        base.totalCardsChanged(value);
        
    }


    public override void rankChanged(string value)
    {
        base.rankChanged(value);
        // The prefix is written first and then blanked for an empty rank, so an empty value leaves
        // the label empty rather than showing the prefix alone.
        rank.text = "Classement : " + value;

        if (value == string.Empty)
        {
            rank.text = string.Empty;
        }
    }

    public override void avatarIndexChanged(int value)
    {
        base.avatarIndexChanged(value);
        // Loads the sprite named avatar_ plus the index from Resources, so index 3 gives avatar_3.
        // If that asset is missing, Resources.Load returns null and the avatar is left without a
        // sprite.
        avatar.sprite2D = Resources.Load("avatar_" + value, typeof(Sprite)) as Sprite;
    }

    public override void hasRondaChanged(bool value)
    {
        base.hasRondaChanged(value);

        ronda.SetActive(value);
    }


    public override void hasTringaChanged(bool value)
    {
        base.hasTringaChanged(value);
        tringa.SetActive(value);
    }

    public override void cardsWinChanged(int value)
    {
        base.cardsWinChanged(value);

        // The plural is used only above 1, so 0 and 1 both read as singular: "0 carte", "1 carte",
        // "2 cartes". Points follow the same rule.
        if (value > 1)
        {
            cardsWin.text = value + " cartes";
        }
        else
        {
            cardsWin.text = value + " carte";
        }
    }

    public override void pointsChanged(int value)
    {
        base.pointsChanged(value);
        if (value > 1)
        {
            points.text = value + " points";
        }
        else
        {
            points.text = value + " point";
        }
        
    }

    public override void playerIDChanged(int value)
    {
        base.playerIDChanged(value);
        // Only -1 hides the avatar; any other ID, including other negative values, shows it.
        if (value == -1)
        {
            avatar.gameObject.SetActive(false);
        }
        else
        {
            avatar.gameObject.SetActive(true);
        }
    }

    #region info
    public override void playerNameChanged(string value)
    {
        base.playerNameChanged(value);

            // Concatenating with an empty string turns a null name into an empty label text.
            playerName.text = value + string.Empty;
    }
    #endregion
}
