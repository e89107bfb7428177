using UnityEngine;

namespace H.Games.Bouncy
{
    public class BoundTrigger : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Tag1"))
            {
                EventManager.TriggerEvent("SwitchBallPosition");
                EventManager.TriggerEvent("EnviTouched");
            }
        }
    }
}
