using UnityEngine;
using Factories;

namespace Controllers
{
    public class CameraConfigController : BaseController
    {
        void Start()
        {
            LoadConfig();
        }

        /// <summary>
        /// Fits a 1:1 viewport in the window. At 1920x1080 the aspect is 1.78, giving a pillarbox
        /// of width 0.5625 centred at x 0.219.
        /// </summary>
        void LoadConfig()
        {
            // set the desired aspect ratio (hard-coded for 1:1)
            float targetaspect = 1.0f / 1.0f ;

            // determine the game window's current aspect ratio
            float windowaspect = (float)Screen.width / Screen.height;

            // current viewport height should be scaled by this amount
            float scaleheight = windowaspect / targetaspect;

            // obtain camera component so we can modify its viewport
            Camera camera = GetComponent<Camera>();

            // if scaled height is less than current height, add letterbox
            if (scaleheight < 1.0f)
            {
                // At 1080x1920 the aspect is 0.5625, giving a height of 0.5625 at y 0.219.
                Rect rect = camera.rect;

                rect.width = 1.0f;
                rect.height = scaleheight;
                rect.x = 0;
                rect.y = (1.0f - scaleheight) / 2.0f;

                camera.rect = rect;
            }
            else // add pillarbox
            {
                float scalewidth = 1.0f / scaleheight;

                Rect rect = camera.rect;

                rect.width = scalewidth;
                rect.height = 1.0f;
                rect.x = (1.0f - scalewidth) / 2.0f;
                rect.y = 0;

                camera.rect = rect;
            }
        }

    }
}
