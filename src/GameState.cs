/// <summary>
/// The state of a table, online or offline. Waiting is the controllers' start state.
/// </summary>
public enum GameState
{
    Waiting,
    CanStart,
    Playing,
    WaitingOtherPlayer,
    EndRound,
    EndGame,
    Over,
    Disrupted
}
