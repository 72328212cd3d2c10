/*
 * Connects a waves HUD view to the view model requested through WavesFPSGameController. After
 * base.Bind, Bind registers a handler for kills to next wave, wave kills and current wave, each
 * only while its toggle is true. All three handlers are empty virtual methods for subclasses to
 * fill in.
 */
using UnityEngine;

public class FPSWavesHudViewViewBase : WavesFPSGameViewBase
{

    #region Observable Properties
    #endregion

    #region Commands
    #endregion

    #region Editor Properties
    [UFToggleGroup("KillsToNextWave")]
    [UFRequireInstanceMethod("KillsToNextWaveChanged")]
    [HideInInspector]
    public bool _BindKillsToNextWave = true;
    [UFRequireInstanceMethod("WaveKillsChanged")]
    [UFToggleGroup("WaveKills")]
    [HideInInspector]
    public bool _BindWaveKills = true;
    [HideInInspector]
    [UFToggleGroup("CurrentWave")]
    [UFRequireInstanceMethod("CurrentWaveChanged")]
    public bool _BindCurrentWave = true;
    #endregion

    /// <summary>
    /// The controller is resolved from GameManager.Container, which is also how the other views in
    /// this set get their view models.
    /// </summary>
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<WavesFPSGameController>());
    }
    #region Events

    #region KillsToNextWave
    public virtual void KillsToNextWaveChanged (int value)
    {
    }
    #endregion

    #region WaveKills
    public virtual void WaveKillsChanged (int value)
    {
    }
    #endregion

    #region CurrentWave
    public virtual void CurrentWaveChanged (int value)
    {
    }
    #endregion

    #endregion

    // This method lets you bind to events on the ViewModel
    public override void Bind()
    {
        // Inherited bindings are set up first. Each toggle then adds one handler, and the string
        // in each UFRequireInstanceMethod must match the name of that handler.
        base.Bind();

        if(_BindKillsToNextWave)
        {
            ViewBindings.BindProperty(this, ()=>WavesFPSGame._KillsToNextWaveProperty, KillsToNextWaveChanged);
        }
        if(_BindWaveKills)
        {
            ViewBindings.BindProperty(this, ()=>WavesFPSGame._WaveKillsProperty, WaveKillsChanged);
        }
        if(_BindCurrentWave)
        {
            ViewBindings.BindProperty(this, ()=>WavesFPSGame._CurrentWaveProperty, CurrentWaveChanged);
        }
    }
}
