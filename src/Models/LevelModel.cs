/*
 * A level identified by a number and a period letter, with a Name derived from both, score
 * records, a help-seen flag and the Percents thresholds. The numbered constructors go through
 * Init, and every setter of number or period refreshes Name. GetSimulateNext computes the
 * following level without changing this one, and LoadNext applies it.
 */
using System;
using UnityEngine;

namespace Models
{
    [Serializable]
    public class LevelModel : LevelBaseModel
    {
        /// <summary>
        /// Leaves Number at 0 and Name unset; GameFactory.Load treats number 0 as a blank game.
        /// </summary>
        public LevelModel()
        {
            this.Percents = new[] { 60f, 80f, 100f };
            this.Difficulty = 1;
        }

        public LevelModel(int number, char period)
        {
            Init(number, period, true, 1);
        }

        public LevelModel(int number, char period, bool enabled)
        {
            Init(number, period, enabled, 1);
        }

        public LevelModel(int number, char period, bool enabled, int difficulty)
        {
            Init(number, period, enabled, difficulty);
        }

        public int Number { get; set; }
        public char Period { get; set; }
        public long Score  { get; set; }
        public long ScoreHistory { get; set; }
        public int HealthHistory { get; set; }
        public float TimeInHistory { get; set; }
        public float TimeOutHistory { get; set; }
        public bool ShowHelp { get; set; }
        public float[] Percents { get; set; }

        private void Init(int number, char period, bool enabled, int difficulty)
        {
            this.Percents = new[] { 60f, 80f, 100f };
            this.Difficulty = difficulty;
            // The two-argument Set disables the level, so Enabled has to be assigned after it.
            this.Set(number, period);
            this.Enabled = enabled;
        }

        public LevelModel GetSimulateNext()
        {
            var num = this.Number;
            var period = this.Period;

            // A goes to B, B to C, and C to A of the next number, so 3C gives 4A; any other period
            // passes through unchanged.
            switch (period)
            {
                case 'A':
                    period = 'B';
                    break;
                case 'B':
                    period = 'C';
                    break;
                case 'C':
                    period = 'A';
                    num++;
                    break;
            }

            // Built with the three-argument constructor, so the result carries difficulty 1 and
            // default Percents rather than this level's values.
            return new LevelModel(num, period, this.Enabled);
        }

        public void LoadNext()
        {
            var next = this.GetSimulateNext();
            // Only number, period and enabled are copied, so this level keeps its own difficulty,
            // scores and Percents.
            this.Set(next.Number, next.Period, next.Enabled);
        }

        public int GetNumber()
        {
            return this.Number;
        }

        public void SetNumber(int value)
        {
            this.Number = value;
            this.Update();
        }

        public char GetPeriod()
        {
            return this.Period;
        }

        public void SetPeriod(char value)
        {
            this.Period = value;
            this.Update();
        }

        public void Set(int number, char period)
        {
            this.Set(number, period, false);
        }

        public void Set(int number, char period, bool enabled)
        {
            this.Number = number;
            this.Period = period;
            this.Enabled = enabled;
            this.Update();
        }

        private void Update()
        {
            // The number followed by the period letter: 2 and 'B' give "2B".
            this.Name = string.Format("{0}{1}", this.Number, this.Period);
        }

        public float GetMinScore(int value)
        {
            if (this.Percents == null)
                this.Percents = new[] { 60f, 80f, 100f };

            // value is a 1-based index: with the defaults, 1 gives 60 and 3 gives 100, while 0 or
            // 4 give 0.
            if (this.Percents.Length == 0 || value < 1 || value > this.Percents.Length)
                return 0;
            return this.Percents[value - 1];
        }
    }
}
