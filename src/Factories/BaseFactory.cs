/*
 * Empty MonoBehaviour base for the factory classes, whose members here are all static.
 */
using UnityEngine;

namespace Factories
{
    public class BaseFactory : MonoBehaviour
    {
    }
}
