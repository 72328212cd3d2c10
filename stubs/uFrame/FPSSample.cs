// Stand-in for the uFrame framework's FPS sample model, which the project's five FPS*.cs HUD views
// bind (no Ronda scene uses them): the view bases, view models, states and controllers those views
// name, with only the members they call.
using System;

public enum FPSGameState { Playing, Done }

public enum FPSPlayerState { }

public class FPSGameViewModel : ViewModel
{
    public readonly P<FPSGameState> _StateProperty;
    public readonly P<FPSPlayerViewModel> _CurrentPlayerProperty;
    public readonly P<int> _ScoreProperty;
    public readonly P<int> _KillsProperty;
    public readonly ModelCollection<FPSEnemyViewModel> _EnemiesProperty;

    public FPSGameViewModel()
    {
        _StateProperty = new P<FPSGameState>(this, "State");
        _CurrentPlayerProperty = new P<FPSPlayerViewModel>(this, "CurrentPlayer");
        _ScoreProperty = new P<int>(this, "Score");
        _KillsProperty = new P<int>(this, "Kills");
        _EnemiesProperty = new ModelCollection<FPSEnemyViewModel>(this, "Enemies");
    }
}

public class WavesFPSGameViewModel : FPSGameViewModel
{
    public readonly P<int> _KillsToNextWaveProperty;
    public readonly P<int> _WaveKillsProperty;
    public readonly P<int> _CurrentWaveProperty;

    public WavesFPSGameViewModel()
    {
        _KillsToNextWaveProperty = new P<int>(this, "KillsToNextWave");
        _WaveKillsProperty = new P<int>(this, "WaveKills");
        _CurrentWaveProperty = new P<int>(this, "CurrentWave");
    }
}

public class FPSDamageableViewModel : ViewModel
{
    public readonly P<float> _HealthProperty;
    public readonly P<FPSPlayerState> _StateProperty;

    public FPSDamageableViewModel()
    {
        _HealthProperty = new P<float>(this, "Health");
        _StateProperty = new P<FPSPlayerState>(this, "State");
    }
}

public class FPSPlayerViewModel : FPSDamageableViewModel
{
    public readonly P<int> _CurrentWeaponIndexProperty;
    public readonly ModelCollection<FPSWeaponViewModel> _WeaponsProperty;

    public FPSPlayerViewModel()
    {
        _CurrentWeaponIndexProperty = new P<int>(this, "CurrentWeaponIndex");
        _WeaponsProperty = new ModelCollection<FPSWeaponViewModel>(this, "Weapons");
    }
}

public class FPSEnemyViewModel : ViewModel { }

public class FPSWeaponViewModel : ViewModel { }

public class FPSGameController : Controller { }

public class WavesFPSGameController : FPSGameController { }

public class FPSPlayerController : Controller { }

public abstract class FPSGameViewBase : ViewBase
{
    protected FPSPlayerViewBase _CurrentPlayer;

    public FPSGameViewModel FPSGame { get { return (FPSGameViewModel)ViewModelObject; } }
    public override string DefaultIdentifier { get { return "FPSGame"; } }
    public override Type ViewModelType { get { return typeof(FPSGameViewModel); } }
    public override bool IsMultiInstance { get { return false; } }
    protected override void InitializeViewModel(ViewModel viewModel) { }
}

public abstract class WavesFPSGameViewBase : FPSGameViewBase
{
    public WavesFPSGameViewModel WavesFPSGame { get { return (WavesFPSGameViewModel)ViewModelObject; } }
    public override string DefaultIdentifier { get { return "WavesFPSGame"; } }
    public override Type ViewModelType { get { return typeof(WavesFPSGameViewModel); } }
}

public abstract class FPSPlayerViewBase : ViewBase
{
    public FPSPlayerViewModel FPSPlayer { get { return (FPSPlayerViewModel)ViewModelObject; } }
    public FPSDamageableViewModel FPSDamageable { get { return (FPSDamageableViewModel)ViewModelObject; } }
    public override string DefaultIdentifier { get { return "FPSPlayer"; } }
    public override Type ViewModelType { get { return typeof(FPSPlayerViewModel); } }
    public override bool IsMultiInstance { get { return true; } }
    protected override void InitializeViewModel(ViewModel viewModel) { }
}

public abstract class FPSEnemyViewBase : ViewBase { }

public abstract class FPSWeaponViewBase : ViewBase { }
