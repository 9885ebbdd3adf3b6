/*
 * Share button: after its punch-scale tween it builds an Android ACTION_SEND intent, with a fixed
 * subject and GameConfig.GooglePlayUrl as the text, and starts it from the current Unity activity
 * through Unity's Java bridge classes. Clicks while paused are ignored, and on Portuguese systems
 * both the label and its character size change.
 */
using Controllers;
using Factories;
using UnityEngine;

namespace Controllers.UI
{
    public class BtnShareController : BaseController
    {
        private SoundManagerController soundManager;
        private TextMesh textMesh;

        private void Start()
        {
            GameFactory.Reload();
            this.soundManager = FindObjectOfType<SoundManagerController>();
            this.textMesh = this.gameObject.GetComponentInChildren<TextMesh>();

            // The null check lets the button work without a label child; characterSize 6 is
            // applied only together with the Portuguese text.
            if (this.textMesh != null && Application.systemLanguage == SystemLanguage.Portuguese) {
                this.textMesh.text = "Compartilhar";
                this.textMesh.characterSize = 6f;
            }
        }

        private void OnMouseDown()
        {
            if (this.paused)
                return;

            iTween.PunchScale(this.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 0f), "time", 0.5f,
                "oncomplete", "OnShare", "oncompletetarget", this.gameObject));

            if (GameState.Game.SoundEnabled && this.soundManager)
                this.soundManager.PlayBubble();
        }

        private void OnShare()
        {
            this.ShareAndroid("Star Boy", GameConfig.GooglePlayUrl);
        }

        /// <summary>
        /// Builds a plain-text send Intent and starts it from UnityPlayer.currentActivity; the
        /// using declarations release each Java reference when the method returns.
        /// </summary>
        private void ShareAndroid(string subject, string text)
        {
            using var intentClass = new AndroidJavaClass("android.content.Intent");
            using var intentObject = new AndroidJavaObject("android.content.Intent");
            // Each setAction, setType and putExtra call returns the Intent itself, which is why
            // the calls are typed as AndroidJavaObject; each returned reference is released.
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND")).Dispose();
            intentObject.Call<AndroidJavaObject>("setType", "text/plain").Dispose();
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject).Dispose();
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text).Dispose();
            using var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // Passes the Intent object itself, fully set up by the calls above; Unity hands the
            // AndroidJavaObject argument over as its Java reference.
            currentActivity.Call("startActivity", intentObject);
        }

    }
}
