/*
 * Toggles the music or sound setting, depending on the button's object name, and saves it through
 * GameFactory. A child image named "ImageDisable" is shown while that setting is off. Start caches
 * the button, that image and the sound manager before its first Load, and the click handler and
 * Load depend on all three.
 */
using UnityEngine;
using UnityEngine.UI;
using Controllers;
using Factories;

public class ButtonSoundMusic : BaseController
{
    Image imageDisable;
    Button button;
    SoundManagerController soundManager;

	void Start()
	{
        GameFactory.Reload();
        button = transform.GetComponent<Button>();

        // Passing true includes inactive children, so the disable image is found even while it is
        // hidden.
        foreach (Image img in button.GetComponentsInChildren<Image>(true))
        {
            if (img.name == "ImageDisable") { imageDisable = img; break; }
        }

        soundManager = FindObjectOfType<SoundManagerController>();

        button.onClick.AddListener(() => { OnMouseDown(); });

        Load();
    }

    void OnMouseDown()
    {
        if (button.name == "ButtonMusic")
        {
            GameState.Game.MusicEnabled = !GameState.Game.MusicEnabled;
        }else if(button.name == "ButtonSound")
        {
            GameState.Game.SoundEnabled = !GameState.Game.SoundEnabled;

            //Toca o som para testes
            if(GameState.Game.SoundEnabled && soundManager)
            {
                soundManager.PlayBubble();
            }

        }
        
        // Saving before Load keeps the stored setting and the shown icon in step.
        GameFactory.Save();
        Load();
    }

    void Load()
    {
        if(imageDisable)
        {
            if (button.name == "ButtonMusic")
            {
                if (!GameState.Game.MusicEnabled)
                {
                    imageDisable.gameObject.SetActive(true);
                }
                else
                {
                    imageDisable.gameObject.SetActive(false);
                }
            }else
            if (button.name == "ButtonSound")
            {
                if (!GameState.Game.SoundEnabled)
                {
                    imageDisable.gameObject.SetActive(true);
                }
                else
                {
                    imageDisable.gameObject.SetActive(false);
                }
            }
        }
        
    }

}
