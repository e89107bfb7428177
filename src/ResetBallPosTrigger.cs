/*
 * Raises "ResetBallPos" whenever an object tagged "Ball" enters this trigger.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class ResetBallPosTrigger : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Ball"))
            {
                EventManager.TriggerEvent("ResetBallPos");
            }
        }
    }
}
