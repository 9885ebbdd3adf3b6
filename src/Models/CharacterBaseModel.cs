/*
 * Serializable set of character values with no logic: health, movement and jump tuning, facing,
 * status and direction.
 */
using System;

namespace Models
{
    [Serializable]
    public class CharacterBaseModel
    {
        public int Health { get; set; }
        public float MoveSpeed { get; set; }
        public float JumpSpeed { get; set; }
        public float JumpForce { get; set; }
        public bool FacingRight { get; set; }
        public CharacterStatus Status { get; set; }
        public CharacterDirection Direction { get; set; }
    }
}
