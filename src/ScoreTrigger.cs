/*
 * One sensor in an ordered score check. It forwards a "Ball" entering its trigger to
 * OnTriggerEnter subscribers and records whether and when it was passed. The controller assigns
 * index by height; Pass stamps the current time and Reset clears both values.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class ScoreTrigger : MonoBehaviour
    {
        /// <summary>
        /// Starts as an empty delegate, so Invoke never hits null with no subscribers.
        /// </summary>
        public UnityAction OnTriggerEnter = delegate
        {
        };

        public int index;

        public Collider2D Collider
        {
            get;
            set;
        }

        public bool IsTriggered
        {
            get;
            set;
        }

        public float TriggeredTime
        {
            get;
            set;
        }

        private void Awake()
        {
            Collider = GetComponent<Collider2D>();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Ball"))
            {
                OnTriggerEnter.Invoke();
            }
        }

        public void Pass()
        {
            IsTriggered = true;
            TriggeredTime = Time.time;
        }

        public void Reset()
        {
            IsTriggered = false;
            TriggeredTime = 0f;
        }
    }
}
