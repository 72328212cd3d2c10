/*
 * Displays a single card and turns clicks into plays. The base class binds the card's family,
 * value and isActive properties. Family and value changes rebuild the sprite name, and isActive
 * shows or hides the GameObject and resets the played flag. ExecutePlay hands the card to the
 * owning PlayerView only when the round manager reports that it is that player's turn.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Views;
using Holoville.HOTween;

public class CardViewViewBase : CardViewBase
{
    [UFToggleGroup("family")]
    [UFRequireInstanceMethod("familyChanged")]
    [HideInInspector]
    public bool _Bindfamily = true;

    [UFToggleGroup("value")]
    [UFRequireInstanceMethod("valueChanged")]
    [HideInInspector]
    public bool _Bindvalue = true;

    [UFToggleGroup("isActive")]
    [UFRequireInstanceMethod("isActiveChanged")]
    [HideInInspector]
    public bool _BindisActive = true;

    public CardViewViewBase()
    {

    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<CardController>());
    }
    public virtual void familyChanged(int value)
    {

    }
    public virtual void valueChanged(int value)
    {

    }
    public virtual void isActiveChanged(bool value)
    {

    }
    public override void Bind()
    {
        base.Bind();

		////The family binding provides you a way to execute implementation when the family value changes.  
        ////All the binding code is handled behind the scenes with uFrame.
        if (_Bindfamily)
        {
            ViewBindings.BindProperty<int>(this, () => Card._familyProperty, familyChanged);
        }
        if (_Bindvalue)
        {
            ViewBindings.BindProperty<int>(this, () => Card._valueProperty, valueChanged);
        }
        if (_BindisActive)
        {
            ViewBindings.BindProperty<bool>(this, () => Card._isActiveProperty, isActiveChanged);
        }
    }
    protected override void Apply()
    {
        base.Apply();
        Card.Dirty = false;
    }
}
public class CardView : CardViewViewBase {

    public static Sprite s;
    public UISprite cardSprite;
    public UIButton btn;

    public PlayerView player;

    /// <summary>
    /// True once the card has been played or deactivated; it is reset to false when the card
    /// becomes active again.
    /// </summary>
    bool _isPlayed;


    public AudioClip playCard;

    public override void familyChanged(int value)
    {
        base.familyChanged(value);
        UpdateCard();
    }

    public override void valueChanged(int value)
    {
        base.valueChanged(value);
        UpdateCard();
    }

    public override void isActiveChanged(bool value)
    {
        base.isActiveChanged(value);
        base.gameObject.SetActive(value);
        if (value)
        {
            _isPlayed = false;
        }
        else
        {

            _isPlayed = true;     
        }
    }

    public void UpdateCard()
    {
        int value = Card.value;
        string valueString = "_";
        // The offset is chosen from Card.value, but the padding is chosen from the adjusted value.
        // Family 2 with value 5 gives "2_05". Value 8 becomes 10 and gives "2_10", and value 12
        // becomes 14 and gives "2_14".
        if (Card.value >= 8)
        {
            value += 2;
            
        }
        if (value < 10)
        {
            valueString = "_0";
        }
        cardSprite.spriteName = Card.family +  valueString + value;
        if (btn != null)
        {
            // The button's normal sprite is kept equal to the card sprite, so the button shows the
            // same face.
            btn.normalSprite = cardSprite.spriteName;
        }
    }

    public override void ExecutePlay()
    {
        // This returns early only when the card is already played and the player is also flagged
        // as playing. Otherwise base.ExecutePlay runs before the turn check, so it still runs when
        // the turn test below stops the play.
        if (_isPlayed && player._isPlaying)
            return;
        

        base.ExecutePlay();
        
        if (player.gameManager.RondaManager.whoseTurn != player.Player.playerID)
            return;
        player.ExecutePlayCard(Card);
        _isPlayed = true;
       
    }
}
