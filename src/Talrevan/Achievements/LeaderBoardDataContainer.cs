/*
 * Holds one leaderboard id and the reference time used to score results from it.
 */
namespace Talrevan.Achievements
{
    public class LeaderBoardDataContainer
    {
        public string LeaderBoardId;
        public long averageTime = 3000;
    }
}
