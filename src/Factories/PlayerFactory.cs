/*
 * Handles health refill timing, with DateTime.MinValue in Player.WaitHealth meaning no wait is
 * pending. AddWaitTime starts a wait of GameConfig.HealthPerMinute minutes when health is 0 and
 * always saves. Once that time has passed, UpdateHealth restores full health, clears the wait and
 * saves.
 */
using System;
using Models;
using UnityEngine;
using Controllers;

namespace Factories
{
    public class PlayerFactory : BaseFactory
    {
        public static void AddWaitTime()
        {
            if (GameState.Player.Health == 0 && GameState.Player.WaitHealth == DateTime.MinValue)
                GameState.Player.WaitHealth = DateTime.Now.AddMinutes(GameConfig.HealthPerMinute);
            GameFactory.Save();
        }

        public static void UpdateHealth()
        {
            if (GameState.Player.WaitHealth != DateTime.MinValue &&
                DateTime.Now > GameState.Player.WaitHealth)
            {
                GameState.Player.Health = GameConfig.MaxHealth;
                GameState.Player.WaitHealth = DateTime.MinValue;
                GameFactory.Save();
            }
        }
    }
}
