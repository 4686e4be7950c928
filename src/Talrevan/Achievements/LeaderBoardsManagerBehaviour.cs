/*
 * Runs the coroutine that turns the player's results on every listed leaderboard into one score
 * for the global board. It requests boards one at a time through Play Games' LoadScores, waiting
 * on the shared hasResponed flag until each callback arrives, and sums a per-board score into a
 * local total. When the callback count reaches the number of boards, the total is posted to the
 * global leaderboard.
 */
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace Talrevan.Achievements
{
    public class LeaderBoardsManagerBehaviour : MonoBehaviour
    {
        public LeaderBoardsManager Manager;
        
        private bool hasResponed = false;

        

        void Awake()
        {
            // Keeps the object across scene loads, so it outlives the scene in which
            // LeaderBoardsManager was created.
            DontDestroyOnLoad(gameObject);
        }

        public void StartGetCurrentValuesAndSubmitToShared ()
        {
            StartCoroutine(GettingAndSubmitting());
        }

        private IEnumerator GettingAndSubmitting ()
        {
            // Captured by each callback, so all boards add into the same total.
            long scoreValue = 0;

            int totalLeaderBoards = Manager.LeaderBoardIds.Count;
            int loadedLeaderBoards = 0;

            foreach(LeaderBoardDataContainer leaderboard in Manager.LeaderBoardIds)
            {
                // Reset per board; the loop below yields frames until this board's callback sets
                // it, so requests do not overlap.
                hasResponed = false;

                GooglePlayGames.PlayGamesPlatform.Instance.LoadScores(leaderboard.LeaderBoardId, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) => {

                    // Counted whether or not the data is valid, so the global post still happens
                    // once every board has answered.
                    loadedLeaderBoards ++;

                    if(data.Valid)
                        {                        
                            long time = Manager.GetDataFromLeaderBoardInSeconds(data);

                            if(time > 0)
                            {
                                // Scores against twice the reference time: with averageTime 3000
                                // and a time of 1200 s, scoreDiff is 4800, percentage 4800 / 6000
                                // = 0.8, and with ScoreCoefficeint 1000 the board adds 800; times
                                // of 6000 s or more add nothing.
                                long scoreDiff = leaderboard.averageTime * 2 - time;

                                if(scoreDiff > 0)
                                {
                                    float percentage = ((float)scoreDiff) / ((float)(leaderboard.averageTime * 2));
                                    Debug.Log("coeff is " + percentage);

                                    long finalScore = (long) (Mathf.FloorToInt(percentage * Manager.ScoreCoefficeint));
                                    Debug.Log("added " + finalScore + " to total value");
                        
                                    scoreValue += finalScore;
                                }
                            }
                        }

                        hasResponed = true;

                        if (loadedLeaderBoards == totalLeaderBoards)
                        {
                            Debug.Log("submitting " + scoreValue + " to global leaderBoard");
                            AchievementsManager.PostValueToLeaderBoard(scoreValue, "LEADERBOARD_ID_GLOBAL");
                        }

                });

                while(!hasResponed)
                {
                    yield return null;
                }
            }
           
            
            
        }
       
    }
}
