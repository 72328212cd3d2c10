/*
 * Leaves leaderboard player view models unchanged at initialization and holds no state.
 */
using Invert.MVVM;

public class LeaderboardPlayerController : LeaderboardPlayerControllerBase
{
    public override void InitializeLeaderboardPlayer(LeaderboardPlayerViewModel leaderboardPlayer)
    {
       
    }

}
