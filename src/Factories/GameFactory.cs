/*
 * Loads and saves the shared GameState.Game. Save writes locally through Storage, asks the
 * CognitoServiceController to save, then reloads. Load prefers the cloud copy over the local one,
 * builds a fresh game when neither exists, and always rebuilds GameState.AllowedLevels. Reload
 * loads only while no game is held, so scenes can call it from Start.
 */
using Controllers;
using Controllers.Services;
using Models;
using System.Collections.Generic;
using UnityEngine;

namespace Factories
{
    public class GameFactory : BaseFactory
    {
        /// <summary>
        /// Looked up lazily and cached; Unity's bool test on objects treats a destroyed controller
        /// as missing, so it is found again.
        /// </summary>
        private static CognitoServiceController _cognitoService;

        public static void Save()
        {
            Storage.SaveGame(GameState.Game);

            if (!_cognitoService)
                _cognitoService = FindObjectOfType<CognitoServiceController>();

            _cognitoService.SaveGame();
            // Reloading after the save applies the same cloud-over-local rule, so a returned cloud
            // game replaces the just-saved in-memory one.
            Load();
        }

        public static void Load()
        {
            if (!_cognitoService)
                _cognitoService = FindObjectOfType<CognitoServiceController>();

            // The cloud copy is fetched before the local file is read; when both exist, the cloud
            // one wins.
            var cloudGame = _cognitoService.GetGame();
            GameState.Game = Storage.LoadGame();

            if (cloudGame != null)
                GameState.Game = cloudGame;

            if (GameState.Game == null)
            {
                GameState.Game = new GameModel();

                // A fresh GameModel holds a LevelModel with number 0, so this branch runs for
                // every new game: the level becomes 1A, enabled, and health is set to
                // GameConfig.MaxHealth (5).
                if (GameState.Level.GetNumber() == 0)
                {
                    GameState.Level.Set(1, 'A', true);
                    GameState.Player.Health = GameConfig.MaxHealth;
                }

                // The new game's Levels list is likewise empty, so it is replaced by a list
                // holding a clone of level 1A.
                if (GameState.Game.Levels.Count == 0 || GameState.Game.Levels[0].GetNumber() == 0)
                {
                    GameState.Game.Levels = new List<LevelModel>();
                    GameState.Game.Levels.Add(ModelFactory.Clone(GameState.Level));
                }
            }

            LoadLevels();
        }

        public static void Reload()
        {
            if (GameState.Game == null)
                Load();
        }

        public static void SyncData(CognitoServiceController.HandleCompleted handleCompleted = null)
        {
            if (!_cognitoService)
                _cognitoService = FindObjectOfType<CognitoServiceController>();

            _cognitoService.SyncData(handleCompleted);
        }

        /// <summary>
        /// Replaces GameState.AllowedLevels with 18 enabled levels, 1A through 6C, at difficulty 1
        /// for numbers 1 and 2, 2 for 3 and 4, and 3 for 5 and 6.
        /// </summary>
        public static void LoadLevels()
        {
            // 1A, 1B, 1C
            GameState.AllowedLevels = new List<LevelModel>();

            GameState.AllowedLevels.Add(new LevelModel(1, 'A', true, 1));
            GameState.AllowedLevels.Add(new LevelModel(1, 'B', true, 1));
            GameState.AllowedLevels.Add(new LevelModel(1, 'C', true, 1));

            // 2A, 2B, 2C, 3A, 3B, 3C
            GameState.AllowedLevels.Add(new LevelModel(2, 'A', true, 1));
            GameState.AllowedLevels.Add(new LevelModel(2, 'B', true, 1));
            GameState.AllowedLevels.Add(new LevelModel(2, 'C', true, 1));
            GameState.AllowedLevels.Add(new LevelModel(3, 'A', true, 2));
            GameState.AllowedLevels.Add(new LevelModel(3, 'B', true, 2));
            GameState.AllowedLevels.Add(new LevelModel(3, 'C', true, 2));

            // 4A, 4B, 4C, 5A, 5B, 5C
            GameState.AllowedLevels.Add(new LevelModel(4, 'A', true, 2));
            GameState.AllowedLevels.Add(new LevelModel(4, 'B', true, 2));
            GameState.AllowedLevels.Add(new LevelModel(4, 'C', true, 2));
            GameState.AllowedLevels.Add(new LevelModel(5, 'A', true, 3));
            GameState.AllowedLevels.Add(new LevelModel(5, 'B', true, 3));
            GameState.AllowedLevels.Add(new LevelModel(5, 'C', true, 3));

            // 6A, 6B, 6C
            GameState.AllowedLevels.Add(new LevelModel(6, 'A', true, 3));
            GameState.AllowedLevels.Add(new LevelModel(6, 'B', true, 3));
            GameState.AllowedLevels.Add(new LevelModel(6, 'C', true, 3));
        }
    }
}
