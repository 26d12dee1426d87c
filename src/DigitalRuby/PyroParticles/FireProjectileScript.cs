/*
 * Adds collision stopping to the timed fire effect: Start registers this script as the handler on
 * each FireCollisionForwardScript among its children, and HandleCollision stops the effect early
 * when the struck object's layer is in ProjectileCollisionLayers.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// A fire effect that stops when its collision forwarders hit an object on ProjectileCollisionLayers.
    /// </summary>
    public class FireProjectileScript : FireBaseScript, ICollisionHandler
    {
        public LayerMask ProjectileCollisionLayers = -1;

        protected override void Awake()
        {
            base.Awake();
            IsProjectile = true;
        }

        protected override void Start()
        {
            base.Start();
            foreach (FireCollisionForwardScript forward in GetComponentsInChildren<FireCollisionForwardScript>()) {
                forward.CollisionHandler = this;
            }
        }

        public void HandleCollision(GameObject obj, Collision collision)
        {
            // The layer index becomes a one-bit mask tested against the set; the default of -1 has
            // every bit set, so a hit on any layer stops the effect.
            if ((ProjectileCollisionLayers & (1 << collision.gameObject.layer)) != 0) {
                Stop();
            }
        }
    }
}
