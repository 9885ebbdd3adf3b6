/*
 * Destroys the GameMusic object, then keeps a single UIMusic object. A duplicate destroys itself,
 * while the first one survives scene loads.
 */
using UnityEngine;
using Models;

namespace Controllers
{
	public class MusicUIController : MusicController
	{
		void Awake()
		{
			GameObject music = GameObject.Find("GameMusic");
			if(music)
				Destroy (music);

			GameObject[] musics = GameObject.FindGameObjectsWithTag("UIMusic");
			if (musics.Length > 1)
			{
				Destroy (this.gameObject);
			}
			else
			{
				DontDestroyOnLoad (gameObject);
			}
		}
	}
}
