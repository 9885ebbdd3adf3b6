/*
 * Declares a controller type that adds no members to BaseController.
 */
using UnityEngine;

namespace Controllers
{
	public class GameMapLoaderController : BaseController
	{
	}
}
