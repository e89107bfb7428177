/*
 * On the "Shake" event, gives the assigned transform a short DOTween punch of its scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class CameraShake : MonoBehaviour
    {
        /// <summary>
        /// Cached in Awake so StopListening receives the same delegate that StartListening added.
        /// </summary>
        private UnityAction shake;

        public Transform shakedObject;

        private void Awake()
        {
            shake = Shake;
        }

        private void OnEnable()
        {
            EventManager.StartListening("Shake", shake);
        }

        private void OnDisable()
        {
            EventManager.StopListening("Shake", shake);
        }

        private void Shake()
        {
            // Punch of 0.1 on x and y for 0.3 seconds, with 5 vibrations and elasticity 1.
            shakedObject.DOPunchScale(new Vector3(0.1f, 0.1f, 0f), 0.3f, 5, 1f);
        }
    }
}
