/*
 * Serializable game-wide flags for music, sound and completion, inherited by GameModel.
 */
using System;

namespace Models
{
    [Serializable]
    public class GameBaseModel
    {
        public bool MusicEnabled { get; set; }
        public bool SoundEnabled { get; set; }
        public bool Finished { get; set; }
    }
}
