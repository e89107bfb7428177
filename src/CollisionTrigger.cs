/*
 * Raises "EnviTouched" when this object collides with anything tagged "Floor" or "Basket"; other
 * collisions are ignored.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class CollisionTrigger : MonoBehaviour
    {
        private void OnCollisionEnter2D(Collision2D coll)
        {
            if (coll.gameObject.CompareTag("Floor") || coll.gameObject.CompareTag("Basket"))
            {
                EventManager.TriggerEvent("EnviTouched");
            }
        }
    }
}
