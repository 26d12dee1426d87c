/*
 * Clones Fire_Prefab and places the clone according to what it carries. A constant effect goes
 * five units ahead of this object at ground height. A projectile starts one unit along each local
 * axis with this object's rotation. Any other effect goes beside the player, at the main camera or
 * at cam_particles. BeginEffect and BeginEffect_2 share this flow and differ only in that last
 * fallback, and each call overwrites the current-prefab fields with the newest clone.
 */
using UnityEngine;


namespace DigitalRuby.PyroParticles
{
    public class DemoScript : MonoBehaviour
    {

        public GameObject Fire_Prefab;
        public GameObject cam_particles;

        private void UpdateUI()
        {

        }

        private GameObject currentPrefabObject;
        private FireBaseScript currentPrefabScript;
        private int currentPrefabIndex;
        private UnityEngine.Quaternion originalRotation;

        public void BeginEffect()
        {

            Vector3 effectPosition;

                float heading = transform.rotation.eulerAngles.y;
                // Yaw-only direction: with heading 90 it is (1,0,0), so pitch or roll of this
                // object never tilts the offset.
                Vector3 offsetDir = UnityEngine.Quaternion.Euler(0, heading, 0) * Vector3.forward; // if effect is to shoot away from player
                Vector3 projectileForward = transform.forward;
                Vector3 projectileRight = transform.right;
                Vector3 projectileUp = transform.up;
                UnityEngine.Quaternion projectileRotation = UnityEngine.Quaternion.identity;
                currentPrefabObject = Instantiate(Fire_Prefab);
            // FireConstantBaseScript derives from FireBaseScript, so it fits this field; null
            // means the prefab is not a constant effect, and the other branch reads FireBaseScript
            // instead.
            currentPrefabScript = currentPrefabObject.GetComponent<FireConstantBaseScript>();
            if (currentPrefabScript == null)
            {
                currentPrefabScript = currentPrefabObject.GetComponent<FireBaseScript>();
                if (currentPrefabScript.IsProjectile)
                {
                    projectileRotation = transform.rotation;
                    // At the origin with identity rotation this gives (1,1,1), one unit forward,
                    // right and up.
                    effectPosition = transform.position + projectileForward + projectileRight + projectileUp;
                }
                else if (GameObject.FindGameObjectWithTag("Player") != null)
                {
                    // spawn behind the player no matter which way they are facing, so they can't miss seeing the fire effect
                    effectPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
                    // A player at (10,0,3) puts the effect at (5,0,3), and the rotation stays
                    // identity here.
                    effectPosition = new Vector3(effectPosition.x - 5.0f, effectPosition.y, effectPosition.z);
                }
                else
                {
                    // Reached only when the prefab is not a projectile and no object is tagged
                    // Player.
                    effectPosition = Camera.main.transform.position;
                }
            }
            else
            {
                // spawn in front of the player
                effectPosition = transform.position + (offsetDir * 5.0f);
                projectileRotation = transform.rotation;
                // Setting y to 0 keeps the constant effect at ground level whatever this object's
                // height.
                effectPosition.y = 0.0f;
            }

            FireProjectileScript projectileScript = currentPrefabObject.GetComponentInChildren<FireProjectileScript>();
            if (projectileScript != null)
            {
                // Clears the FireLayer bit: if that name maps to layer 8, bit 256 is removed and
                // the projectile stops colliding with that layer.
                projectileScript.ProjectileCollisionLayers &= ~(1 << LayerMask.NameToLayer("FireLayer"));
            }
            currentPrefabObject.transform.position = effectPosition;
            currentPrefabObject.transform.rotation = projectileRotation;
        }
        public void BeginEffect_2()
        {

            Vector3 effectPosition;
            float heading = transform.rotation.eulerAngles.y;
            Vector3 offsetDir = UnityEngine.Quaternion.Euler(0, heading, 0) * Vector3.forward; // if effect is to shoot away from player
            Vector3 projectileForward = transform.forward;
            Vector3 projectileRight = transform.right;
            Vector3 projectileUp = transform.up;
            UnityEngine.Quaternion projectileRotation = UnityEngine.Quaternion.identity;
            currentPrefabObject = Instantiate(Fire_Prefab);
            currentPrefabScript = currentPrefabObject.GetComponent<FireConstantBaseScript>();
            if (currentPrefabScript == null)
            {
                currentPrefabScript = currentPrefabObject.GetComponent<FireBaseScript>();
                if (currentPrefabScript.IsProjectile)
                {
                    projectileRotation = transform.rotation;
                    effectPosition = transform.position + projectileForward + projectileRight + projectileUp;
                }
                else 
                {
                    // This branch is the only difference from BeginEffect: there is no Player
                    // lookup or camera fallback.
                    effectPosition =cam_particles.transform.position;
                }
            }
            else
            {
                // spawn in front of the player
                effectPosition = transform.position + (offsetDir * 5.0f);
                projectileRotation = transform.rotation;
                effectPosition.y = 0.0f;
            }

            FireProjectileScript projectileScript = currentPrefabObject.GetComponentInChildren<FireProjectileScript>();
            if (projectileScript != null)
            {
                projectileScript.ProjectileCollisionLayers &= ~(1 << LayerMask.NameToLayer("FireLayer"));
            }
            currentPrefabObject.transform.position = effectPosition;
            currentPrefabObject.transform.rotation = projectileRotation;
        }
        /// <summary>
        /// Runs BeginEffect, so its spawn rules apply rather than those of BeginEffect_2.
        /// </summary>
        public void StartCurrent()
        {
            BeginEffect();
        }
    }
}
