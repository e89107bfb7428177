/*
 * Plays a bounce sound when a "Ball" hits this surface, with volume set by the ball's vertical
 * speed.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class SurfaceController : MonoBehaviour
    {
        [SerializeField]
        private float minSoundVelocity = 3.5f;

        [SerializeField]
        private float maxSoundVelocity = 7.5f;

        private void OnCollisionEnter2D(Collision2D coll)
        {
            GameObject hitObject = coll.gameObject;
            if (hitObject.CompareTag("Ball"))
            {
                float volume = 1f;
                Rigidbody2D rigidbody = hitObject.GetComponent<Rigidbody2D>();
                if (rigidbody != null)
                {
                    float velocity = Mathf.Abs(rigidbody.velocity.y);
                    // Speed is clamped to the range, then mapped to 0..1. With 3.5 and 7.5, speed
                    // 5.5 gives (5.5 - 3.5) / 4 = 0.5, and speeds up to 3.5 give 0. A ball without
                    // Rigidbody2D plays at 1.
                    volume = (Mathf.Clamp(velocity, minSoundVelocity, maxSoundVelocity) - minSoundVelocity) / (maxSoundVelocity - minSoundVelocity);
                }

                SoundsController.Instance.PlayBounce(volume);
            }
        }
    }
}
