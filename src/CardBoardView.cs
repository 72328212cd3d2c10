/*
 * Binds a card view model's family, value and isActive properties to three virtual change hooks,
 * and each binding can be switched off through its _Bind flag. CardBoardView overrides the hooks,
 * but every override only forwards to the empty base version, so changes are received without
 * altering anything on screen.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Views;
public class CardBoardViewViewBase : CardViewBase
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

    public CardBoardViewViewBase()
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
        // base.Bind runs first, then each enabled property gets its own binding; a false flag
        // means that hook is never called.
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
    protected override void Apply ()
    {
        base.Apply();
        Card.Dirty = false;
    }
}
public class CardBoardView : CardBoardViewViewBase {

    /// <summary>
    /// Kept as an override point; none of the three hooks does anything beyond the base call.
    /// </summary>
    public override void familyChanged(int value)
    {
        base.familyChanged(value);
    }
    public override void valueChanged(int value)
    {
        base.valueChanged(value);
    }
    public override void isActiveChanged(bool value)
    {
        base.isActiveChanged(value);
    }
}
