/*
 * Passes each collision of this object to CollisionHandler first. If the other object is tagged
 * Enemy, its Rigidbody stops detecting collisions and ignores gravity, and its HealthSystem
 * receives SubstractHealth(600000).
 */
namespace DigitalRuby.PyroParticles
{
    public class FireCollisionForwardScript : UnityEngine.MonoBehaviour
    {
        public ICollisionHandler CollisionHandler;

        public void OnCollisionEnter(UnityEngine.Collision col)
        {

            CollisionHandler.HandleCollision(gameObject, col);
            if(col.gameObject.tag=="Enemy")
            {
                col.gameObject.GetComponent<UnityEngine.Rigidbody>().detectCollisions=false;
                col.gameObject.GetComponent<UnityEngine.Rigidbody>().useGravity=false;
                col.gameObject.GetComponent<HealthSystem>().SubstractHealth(600000);

            }
        }
    }
}
