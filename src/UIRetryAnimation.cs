/*
 * At Start, finds the star, heart and clock objects by name and punches each in scale over two
 * seconds; the star also spins one full turn over five seconds.
 */
using UnityEngine;

using Controllers.UI;

public class UIRetryAnimation : MonoBehaviour
{
	private GameObject star;
	private GameObject heart;
	private GameObject clock;

	private void Start()
	{
		star  = GameObject.Find("star");
		heart = GameObject.Find("heart");
		clock = GameObject.Find("clock");

		iTween.PunchScale(star,  new Vector3(0.5f, 0.5f, 0f), 2f);
		iTween.RotateAdd(star, new Vector3(0f, 0f, 360f), 5f);
		iTween.PunchScale(heart, new Vector3(0.5f, 0.5f, 0f), 2f);
		iTween.PunchScale(clock, new Vector3(0.5f, 0.5f, 0f), 2f);
	}
}
