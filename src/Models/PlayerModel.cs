/*
 * Serializable player state that adds a score and WaitHealth, the time when health refills.
 */
using System;

namespace Models
{
    [Serializable]
    public class PlayerModel : CharacterBaseModel
    {
        public PlayerModel()
        {
        }
        public long Score { get; set; }
        public DateTime WaitHealth { get; set; }
    }
}
