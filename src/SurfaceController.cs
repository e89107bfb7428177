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
            GameObject gameObject = coll.gameObject;
            if (gameObject.CompareTag("Ball"))
            {
                float value = 1f;
                Rigidbody2D component = gameObject.GetComponent<Rigidbody2D>();
                if (component != null)
                {
                    float num = Mathf.Abs(component.velocity.y);
                    value = (Mathf.Clamp(num, minSoundVelocity, maxSoundVelocity) - minSoundVelocity) / (maxSoundVelocity - minSoundVelocity);
                }

                SoundsController.Instance.PlayBounce(value);
            }
        }
    }
}
