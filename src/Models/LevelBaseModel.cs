using System;

namespace Models
{
    /// <summary>
    /// Name, enabled state and difficulty shared by level models.
    /// </summary>
    [Serializable]
    public class LevelBaseModel
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public int Difficulty { get; set; }
    }
}
