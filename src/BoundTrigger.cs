/*
 * When an object tagged "Ball" enters this trigger, raises "SwitchBallPosition" and then
 * "EnviTouched".
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class BoundTrigger : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Ball"))
            {
                EventManager.TriggerEvent("SwitchBallPosition");
                EventManager.TriggerEvent("EnviTouched");
            }
        }
    }
}
