/*
 * Plays a rim sound when a Ball-tagged object hits this hinged ring, pitched by the hinge's
 * reaction force.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class RingController : MonoBehaviour {

        private HingeJoint2D joint;

        [SerializeField]
        private float minSoundVelocity = 3.5f;

        [SerializeField]
        private float maxSoundVelocity = 7.5f;
        void Start()
        {
            joint = GetComponent<HingeJoint2D>();
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            GameObject hitObject = coll.gameObject;

            if (hitObject.CompareTag("Ball"))
            {
                float volume = 1;

                Rigidbody2D rigidbody = hitObject.GetComponent<Rigidbody2D>();
                if (rigidbody != null)
                {
                    var velocity = Mathf.Abs(rigidbody.velocity.y);
                    // Maps vertical speed linearly onto 0 to 1. With limits 3.5 and 7.5, a speed
                    // of 5.5 gives 0.5, speeds outside the limits clamp to 0 or 1, and a ball
                    // without a Rigidbody2D plays at 1.
                    volume = (Mathf.Clamp(velocity, minSoundVelocity, maxSoundVelocity) - minSoundVelocity) / (maxSoundVelocity - minSoundVelocity);
                }

                SoundsController.Instance.PlayRimBounce(volume, joint.GetReactionForce(Time.fixedDeltaTime).magnitude);
            }
        }
    }
}
