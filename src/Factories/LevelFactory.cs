/*
 * Records level results in GameState.Game.Levels, matched by number and period, keeping only the
 * higher ScoreHistory, then persists through GameFactory.Save; SyncData forwards to GameFactory.
 */
using Models;
using Controllers;
using Controllers.Services;

namespace Factories
{
    public class LevelFactory : BaseFactory
    {
        public static void Save()
        {
            // Stores a JSON clone, so later changes to the current level do not alter the saved
            // entry.
            Save(ModelFactory.Clone(GameState.Level));
        }

        public static void Save(LevelModel value)
        {
            var levels = GameState.Game.Levels;
            var cleared = false;

            for (int i = 0, length = levels.Count; i < length; i++)
            {
                if (levels[i].GetNumber() == value.GetNumber() &&
                    levels[i].GetPeriod() == value.GetPeriod())
                {
                    // Only a strictly higher score replaces: with 300 stored, an incoming 250 or
                    // 300 is dropped and 400 replaces it and flags a sync; a level with no match
                    // is appended without the flag.
                    if (value.ScoreHistory > levels[i].ScoreHistory)
                    {
                        levels[i] = value;
                        GameState.AllowedSyncData = true;
                    }

                    cleared = true;
                    break;
                }
            }

            if (!cleared)
                levels.Add(value);

            GameState.Game.Levels = levels;
            GameFactory.Save();
        }

        public static void SyncData(CognitoServiceController.HandleCompleted handleCompleted = null)
        {
            GameFactory.SyncData(handleCompleted);
        }
    }
}
