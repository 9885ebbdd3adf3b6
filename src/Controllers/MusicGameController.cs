/*
 * On wake, destroys the object tagged UIMusic, if one is found.
 */
using UnityEngine;
using Models;

namespace Controllers
{
	public class MusicGameController : MusicController
	{
		void Awake()
		{
			GameObject music = GameObject.FindGameObjectWithTag("UIMusic");
			if(music)
				Destroy (music);
		}
	}
}
