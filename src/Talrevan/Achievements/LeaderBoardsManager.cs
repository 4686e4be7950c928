/*
 * Keeps the list of ten leaderboards and submits scores to them through AchievementsManager.
 * Constructing it creates a GameObject whose LeaderBoardsManagerBehaviour runs the coroutine that
 * reads the player's score from every listed board and posts a combined total to a global board.
 * SubmitValue posts one score and then triggers that recomputation, and
 * GetDataFromLeaderBoardInSeconds converts each loaded score for it.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace Talrevan.Achievements
{
    public class LeaderBoardsManager
    {
        public List<LeaderBoardDataContainer> LeaderBoardIds;
    
        /// <summary>
        /// Most points one board can add to the global total; see the scoring in
        /// LeaderBoardsManagerBehaviour.
        /// </summary>
        public long ScoreCoefficeint = 1000;
        private LeaderBoardsManagerBehaviour behaviour;
    
        public LeaderBoardsManager ()
        {
            Init();
        }

        private void Init()
        {
            GameObject go = new GameObject("LeaderBoards Manager");
            behaviour = go.AddComponent<LeaderBoardsManagerBehaviour>();
            // The back-reference lets the behaviour read LeaderBoardIds, ScoreCoefficeint and the
            // conversion method.
            behaviour.Manager = this;

            LeaderBoardIds = new List<LeaderBoardDataContainer>();

            // Each entry keeps the default averageTime of 3000.
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_1" });
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_2" });
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_3" });
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_4" });
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_5" });
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_6" });
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_7" });
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_8" });
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_9" });
            LeaderBoardIds.Add(new LeaderBoardDataContainer{ LeaderBoardId = "LEADERBOARD_ID_10" });

        }

        private void GetCurrentValuesAndSubmitToShared()
        {
            behaviour.StartGetCurrentValuesAndSubmitToShared();
        
        }

        public long GetDataFromLeaderBoardInSeconds (GooglePlayGames.BasicApi.LeaderboardScoreData data)
        {
            long time = 0;
            // Parses the formatted score text as a whole number and divides by 1000 with integer
            // division, e.g. "90500" becomes 90; zero, negative or unparsable values give 0.
            if(Int64.TryParse(data.PlayerScore.formattedValue, out time))
            {
                if(time <= 0)
                    return 0;

                time = time / 1000;

                return time;
            }
            else
            {
                Debug.LogError("converstion of " + data.PlayerScore.formattedValue + " failed!");
                return 0;
            }
        }

        public void SubmitValue (long scoreValue, string leaderboardId)
        {
            AchievementsManager.PostValueToLeaderBoard (scoreValue, leaderboardId);
            // The global total is recomputed from all boards after every single submission is
            // posted.
            GetCurrentValuesAndSubmitToShared();
        }


    }
}
