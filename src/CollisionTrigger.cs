using UnityEngine;

namespace H.Games.Bouncy
{
    public class CollisionTrigger : MonoBehaviour
    {
        private void OnCollisionEnter2D(Collision2D coll)
        {
            if (coll.gameObject.CompareTag("Tag3") || coll.gameObject.CompareTag("Tag5"))
            {
                EventManager.TriggerEvent("EnviTouched");
            }
        }
    }
}
