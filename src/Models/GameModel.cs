/*
 * The saved game: the player, the current level and the list of recorded levels, with music and
 * sound on by default.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    [Serializable]
    public class GameModel : GameBaseModel
    {
        public PlayerModel Player;
        public LevelModel Level;
        public List<LevelModel> Levels;

        public GameModel()
        {
            this.Player = new PlayerModel();
            this.Level = new LevelModel();
            this.Levels = new List<LevelModel>();
            this.MusicEnabled = true;
            this.SoundEnabled = true;
        }

        public long GetScoreHistory()
        {
            // Sums ScoreHistory across the recorded levels; levels at 100 and 250 give 350, and an
            // empty list gives 0.
            long value = 0;

            foreach (var level in this.Levels)
                value += level.ScoreHistory;

            return value;
        }
    }
}
