/*
 * Replays a particle object each time EmitDestroyBasketParticle fires, and keeps it inactive
 * whenever the listener is added or removed.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BasketDestroyParticle : MonoBehaviour
    {
        private UnityAction emitBasketDestroyParticle;
        public GameObject destroyParticle;

        void Awake()
        {
            emitBasketDestroyParticle = new UnityAction(EmitDestroyParticle);
        }
        void OnEnable()
        {
            EventManager.StartListening("EmitDestroyBasketParticle", emitBasketDestroyParticle);
            destroyParticle.SetActive(false);
        }
        void OnDisable()
        {
            EventManager.StopListening("EmitDestroyBasketParticle", emitBasketDestroyParticle);
            destroyParticle.SetActive(false);
        }
        void EmitDestroyParticle()
        {
            // Turning it off first lets SetActive(true) re-enable it even if it is still active,
            // so its components get OnEnable again.
            destroyParticle.SetActive(false);
            destroyParticle.SetActive(true);
        }
    }
}
