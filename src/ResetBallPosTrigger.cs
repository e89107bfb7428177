using UnityEngine;

namespace H.Games.Bouncy
{
    public class ResetBallPosTrigger : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Tag1"))
            {
                EventManager.TriggerEvent("ResetBallPos");
            }
        }
    }
}
