/// <summary>
/// The two-player game that the Board prototype refers to; it holds no state of its own.
/// </summary>
public class Ronda2PlayersGame
{
}
