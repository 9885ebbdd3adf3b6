using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Makes the camera follow the object named "Player" along x only. The position is clamped so
    /// the view stops at the LimitLeft and LimitRight markers.
    /// </summary>
    public class CameraController : BaseController
    {
        public float cameraSpeed  = 5; // minimum step to camera move

        private GameObject player;
        private float limitLeft;    // left limit
        /// <summary>
        /// Without a LimitRight marker this default applies; a missing LimitLeft leaves 0.
        /// </summary>
        private float limitRight = 100;   // right limit;

        void Start()
        {
            player = GameObject.Find("Player");
            GameObject lLeft = GameObject.Find("LimitLeft");
            GameObject lRight = GameObject.Find("LimitRight");

            // get camera height
            float camHeight = 2f * Camera.main.orthographicSize;
            // get camera width
            float camWidth = camHeight * Camera.main.aspect;

            // get left limit
            if (lLeft)
            {
                limitLeft = lLeft.transform.position.x;
                // Moves the limit inward by half the view width, so the view's edge, not its
                // centre, stops at the marker. A marker at 0 with width 10 gives limitLeft 5.
                limitLeft = limitLeft + camWidth / 2;
            }

            // get right limit
            if (lRight)
            {
                limitRight = lRight.transform.position.x;
                limitRight = limitRight - camWidth / 2;
            }
        }

        void Update()
        {
            if (player)
            {
                transform.position = new Vector3(Mathf.Clamp(player.transform.position.x, limitLeft, limitRight), transform.position.y, transform.position.z);
            }

        }
    }
}
