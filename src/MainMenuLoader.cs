/*
 * One-time startup run from the main menu, with a static flag making later visits skip it. It
 * creates an empty user profile if none exists, loads the game, and requests the exit interstitial
 * and a game-over banner, hiding the banner until it is shown.
 */
using UnityEngine;
using Factories;
using Models;
using Controllers;

public class MainMenuLoader : BaseController
{
    private static bool loaded;

    void Start()
    {
        if (loaded)
            return;
        loaded = true;

        if (GameState.UserProfile == null)
            GameState.UserProfile = new UserProfileModel();

        GameFactory.Load();

		if (GameState.bannerExit == null)
        	GameState.bannerExit = AdsFactory.RequestBannerExit();

		AdsFactory.RequestBannerExit();

		if (GameState.bannerGameOver == null)  {
			GameState.bannerGameOver = AdsFactory.RequestBannerGameOver();
			GameState.bannerGameOver.Hide();
		}
    }
}
