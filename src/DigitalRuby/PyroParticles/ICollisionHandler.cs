using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Takes the collisions that a FireCollisionForwardScript passes on from the object it sits on.
    /// </summary>
    public interface ICollisionHandler
    {
        void HandleCollision(GameObject obj, Collision col);
    }
}
