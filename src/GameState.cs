/*
 * Static state shared across scenes: the loaded GameModel, the allowed level list, timing and
 * score fields, pause and phase status, the stored ads and the user profile. Player and Level
 * forward to Game, so they need a loaded game first; several controllers call GameFactory.Reload
 * in Start to ensure that.
 */
using GoogleMobileAds.Api;
using Models;
using System.Collections.Generic;
using UnityEngine;

public static class GameState
{
    public static GameModel Game { get; set; }

    public static PlayerModel Player
    {
        get { return Game.Player; }
        set { Game.Player = value; }
    }

    public static LevelModel Level
    {
        get { return Game.Level; }
        set { Game.Level = value; }
    }

    public static List<LevelModel> AllowedLevels { get; set; }

    public static bool ResetScore { get; set; }

    public static bool ResetLife { get; set; }

    public static bool ResetTime { get; set; }

    public static float StartTime { get; set; }

    public static float CurrentTime { get; set; }

    public static float FixTime { get; set; }

    public static float MarketScore { get; set; }

    public static float MarketSlice { get; set; }

    public static long MaxScore { get; set; }

    public static bool Paused { get; set; }

    public static FaseStatus FaseStatus { get; set; }

    public static InterstitialAd bannerExit { get; set; }

    public static BannerView bannerGameOver { get; set; }

    public static string Message { get; set; }

    public static UserProfileModel UserProfile { get; set; }

    public static bool AllowedSyncData { get; set; }
}
