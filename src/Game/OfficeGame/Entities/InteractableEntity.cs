/*
 * Base class for scene objects that respond to an interaction through Interact.
 */
using UnityEngine;

namespace Code.Game.OfficeGame.Entities
{
    public abstract class InteractableEntity : MonoBehaviour
    {
        public abstract void Interact();
    }
}
