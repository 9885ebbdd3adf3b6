/*
 * Moves the two map clouds past each other: at start, cloud_1 heads to cloud_2's starting x and
 * cloud_2 to cloud_1's, each in a single 600-second tween.
 */
using UnityEngine;

public class GameMapAnimation : MonoBehaviour
{
    private GameObject cloud1;
    private GameObject cloud2;

    private float leftX;
    private float rightX;

    // Use this for initialization
    void Start()
    {
        this.cloud1 = GameObject.Find("cloud_1");
        this.cloud2 = GameObject.Find("cloud_2");

        this.leftX = this.cloud2.transform.position.x;
        this.rightX = this.cloud1.transform.position.x;

        iTween.MoveTo(this.cloud1, iTween.Hash("x", leftX, "time", 600f));
        iTween.MoveTo(this.cloud2, iTween.Hash("x", rightX, "time", 600f));
    }
}
