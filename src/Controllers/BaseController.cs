/*
 * Shared base holding the paused flag that OnPauseGame sets.
 */
using UnityEngine;

namespace Controllers
{
    public class BaseController : MonoBehaviour
    {
        protected bool paused;

        void OnPauseGame(bool status)
        {
            paused = status;
        }
    }
}
