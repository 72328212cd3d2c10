/*
 * Specialises the round manager view for a RondaGameManager view model. The typed property casts
 * ViewModelObject, while ViewModelType and DefaultIdentifier tell the framework which model to
 * create. InitializeViewModel copies inspector-set values and linked views into that model. Bind
 * hooks the announce string to announceChanged and the players collection to playersAdded. The
 * concrete view clears isFirstTurn before distributing and animates each new announcement in and
 * out with HOTween.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Views;
using System.Collections.Generic;
using Holoville.HOTween;

public class RondaGameManagerViewViewBase : RondaManagerView
{
    public RondaGameManagerViewModel RondaGameManager
    {
        // The cast throws if the view model is not a RondaGameManagerViewModel.
        get { return (RondaGameManagerViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }
    public override System.Type ViewModelType
    {
        get { return typeof(RondaGameManagerViewModel); }
    }
    public override string DefaultIdentifier
    {
        get { return "RondaGameManager"; }
    }

    [UFGroup("players")]
    [HideInInspector]
    public bool _playersSceneFirst;

    [UFGroup("players")]
    [HideInInspector]
    public Transform _playersContainer;
    [HideInInspector]
    public List<PlayerViewBase> _playersList;

    [UFGroup("View Model Properties")]
    [HideInInspector]
    public ViewBase _sfsManager;

    [UFGroup("View Model Properties")]
    [HideInInspector]    
    public ViewBase _board;

    [UFGroup("View Model Properties")]
    [HideInInspector]    
    public ViewBase _tchat;

    [UFGroup("View Model Properties")]
    [HideInInspector]    
    public int _turnsLeft;
    [UFGroup("View Model Properties")]
    [HideInInspector]    
    public int _PointsToWin;

    [UFGroup("View Model Properties")]
    [HideInInspector]    
    public string _announce;

    [UFToggleGroup("announce")]
    [UFRequireInstanceMethod("announceChanged")]
    [HideInInspector]
    public bool _Bindannounce = true;

    [UFToggleGroup("players")]
    [HideInInspector]
    public bool _Bindplayers = true;

    public RondaGameManagerViewViewBase()
    {

    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<RondaGameManagerController>());
    }
    public virtual void announceChanged(string value)
    {

    }
    public virtual void playersAdded(PlayerViewBase item)
    {
        _playersList.Add(item);
    }
    public override void Bind()
    {
        base.Bind();

		////The announce binding provides you a way to execute implementation when the announce value changes.  
        ////All the binding code is handled behind the scenes with uFrame.
        if (_Bindannounce)
        {
            ViewBindings.BindProperty<string>(this, () => RondaGameManager._announceProperty, announceChanged);
        }
        ////The players binding provides you with a way to bind a ui component to a collection.
        if (_Bindplayers)
        {
            ModelViewModelCollectionBinding binding = ViewBindings.BindToViewCollection<PlayerViewModel>(this, () => RondaGameManager._playersProperty, false);
            if (_playersContainer != null)
                binding.SetParent(_playersContainer);
            if (_playersSceneFirst)
                binding.ViewFirst();

            //In order to bind the view elements to the view model we have to bind them using the SetAddHandler method.  In this handler we construct the binding between the element and it's viewmodel
            binding.SetAddHandler(item =>
            {
                playersAdded(item as PlayerViewBase);
            });
        }
    }
    protected override void InitializeViewModel(ViewModel viewModel)
    {
        base.InitializeViewModel(viewModel);
        var castedViewModel = (RondaGameManagerViewModel)viewModel;
        // Linked views contribute their own view models. A null slot gives null, and a view whose
        // model has another type also gives null through the as cast.
        castedViewModel.sfsManager = _sfsManager == null ? default(SFSManagerViewModel) : _sfsManager.ViewModelObject as SFSManagerViewModel;
        castedViewModel.board = _board == null ? default(BoardViewModel) : _board.ViewModelObject as BoardViewModel;
        castedViewModel.tchat = _tchat == null ? default(TchatViewModel) : _tchat.ViewModelObject as TchatViewModel;
        castedViewModel.turnsLeft = _turnsLeft;
        castedViewModel.PointsToWin = _PointsToWin;
        castedViewModel.announce = _announce;
    }
    protected override void Apply ()
    {
        base.Apply();
        RondaGameManager.Dirty = false;
    }

}
public class RondaGameManagerView : RondaGameManagerViewViewBase {

    public UILabel announce;
    /// <summary>
    /// HOTween tweens this field because the announcement tweens target this view rather than the
    /// label; animate copies it into the label's alpha.
    /// </summary>
    public float a;

    public override void Start()
    {
        base.Start();
    }

    public override void playersAdded(PlayerViewBase item)
    {
        base.playersAdded(item);
    }

    public override void ExecuteDistribute()
    {
        // isFirstTurn is set to false before the base distribute command executes, so it is
        // already false while that command runs.
        RondaGameManager.isFirstTurn = false;
        base.ExecuteDistribute();
    }

    public override void ExecuteStartRound()
    {
        base.ExecuteStartRound();
    }

    void animate()
    {
        announce.alpha = a;
    }

    public override void announceChanged(string value)
    {
        base.announceChanged(value);
        announce.text = value;
        // Each announcement restarts from y 160, fully transparent.
        announce.gameObject.transform.localPosition = new Vector3(0, 160, 0);
        announce.alpha = 0;

        // Killing the tweens on the transform and on this first stops an earlier announcement's
        // pending delayed fade-out from hiding the new text.
        HOTween.Kill(announce.gameObject.transform);
        HOTween.Kill(this);

        // Over 0.4 s the label slides from 160 to 140 while it fades in.
        HOTween.To(announce.gameObject.transform, 0.4f, new TweenParms()
            .Prop("localPosition", new Vector3(0, 140, 0))
            .Ease(EaseType.EaseOutQuad));
        HOTween.To(this, 0.4f, new TweenParms()
            .Prop("a", 1)
            .Ease(EaseType.EaseOutQuad)
            .OnUpdate(animate));

        // These tweens start after a 2 s delay counted from their creation. The text therefore
        // stays fully visible from 0.4 s to 2 s, then slides to 120 and fades out by 2.4 s.
        HOTween.To(announce.gameObject.transform, 0.4f, new TweenParms()
            .Prop("localPosition", new Vector3(0, 120, 0))
            .Ease(EaseType.EaseOutQuad)
            .Delay(2));
        HOTween.To(this, 0.4f, new TweenParms()
            .Prop("a", 0)
            .Ease(EaseType.EaseOutQuad)
            .OnUpdate(animate)
            .Delay(2));
    }
}
