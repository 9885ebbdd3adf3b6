/*
 * Builds the main menu from named, tagged objects that carry the game's controllers, and fills the
 * fields those controllers read. Added MonoBehaviours only wait in a queue for Awake and Start,
 * which run on the next Engine.Frame, so the clips and sprites set here are in place before they
 * run. Build must come after the frame that carries out LoadLevel, because that frame destroys
 * every root object not kept on load.
 */
using System;
using Controllers;
using Controllers.Services;
using Controllers.UI;
using UnityEngine;

/// <summary>
/// The MainMenu scene as the engine would load it, built from the game's own classes.
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		new GameObject("CognitoService", typeof(CognitoServiceController));

		var sound = new GameObject("SoundManager", typeof(SoundManagerController)).GetComponent<SoundManagerController>();
		sound.bubble = new AudioClip { name = "bubble" };
		sound.hit = new AudioClip { name = "hit" };
		sound.item = new AudioClip { name = "item" };

		var music = new GameObject("UIMusic", typeof(AudioSource), typeof(MusicUIController));
		music.tag = "UIMusic";
		music.GetComponent<AudioSource>().clip = new AudioClip { name = "menu music" };

		new GameObject("MainMenuLoader", typeof(MainMenuLoader));
		new GameObject("UIMain", typeof(UIMain));
		new GameObject("UIMainMenuAnimation", typeof(UIMainMenuAnimation));
		Place(new GameObject("cloud_logo"), 0f, 2f).tag = "Cloud";
		Place(new GameObject("logo"), 0f, 2.5f).tag = "Logo";
		Place(new GameObject("bubble_1"), -3f, 1f).tag = "Bubble";
		Place(new GameObject("bubble_2"), 3f, 1f).tag = "Bubble";
		Place(new GameObject("SubmenuArea"), 20f, 0f);

		Button("BtnPlay", typeof(BtnPlayController), "Play", 0f, -1f);
		Button("BtnGoSubmenu", typeof(BtnGoSubmenuController), "Options", 0f, -2f);
		Button("BtnShare", typeof(BtnShareController), "Share", 0f, -3f);
		Button("BtnLevels", typeof(BtnLevelsController), "Levels", 20f, 1f);
		Button("BtnQuit", typeof(BtnQuitController), "Quit", 20f, -1f);
		Toggle("BtnMusic", typeof(BtnMusicController), 19f, -3f);
		Toggle("BtnSound", typeof(BtnSoundController), 21f, -3f);
	}

	private static GameObject Place(GameObject gameObject, float x, float y)
	{
		// Sets the world position with z at 0 and returns the same object, so a caller can tag it
		// in one expression.
		gameObject.transform.position = new Vector3(x, y, 0f);
		return gameObject;
	}

	private static void Button(string name, Type controller, string label, float x, float y)
	{
		// Each button gets a BoxCollider2D next to its controller, and its text sits on a child
		// TextMesh named after it, such as BtnPlayLabel. GetComponentInChildren finds that child
		// only while the button is active.
		var button = Place(new GameObject(name, controller, typeof(BoxCollider2D)), x, y);
		new GameObject(name + "Label", typeof(TextMesh)).transform.parent = button.transform;
		button.GetComponentInChildren<TextMesh>().text = label;
	}

	private static void Toggle(string name, Type controller, float x, float y)
	{
		var toggle = Place(new GameObject(name, typeof(SpriteRenderer), controller), x, y);
		toggle.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name + "On" };
		var spriteOff = new Sprite { name = name + "Off" };
		// The off sprite goes to whichever of the two toggle controllers the object has, so
		// controller must be BtnMusicController or BtnSoundController. The on sprite, such as
		// BtnMusicOn, is the renderer's sprite from the start.
		if (toggle.GetComponent<BtnMusicController>())
			toggle.GetComponent<BtnMusicController>().spriteOff = spriteOff;
		else
			toggle.GetComponent<BtnSoundController>().spriteOff = spriteOff;
	}
}
