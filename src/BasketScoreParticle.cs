/*
 * Replays a particle object each time EmitBascetParticle fires, and keeps it inactive whenever the
 * listener is added or removed.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BasketScoreParticle : MonoBehaviour
    {
        private UnityAction emitBasketParticle;
        public GameObject particle;

        void Awake()
        {
            emitBasketParticle = new UnityAction(EmitBasketParticle);
        }

        void OnEnable()
        {
            EventManager.StartListening("EmitBascetParticle", emitBasketParticle);
            particle.SetActive(false);
        }
        void OnDisable()
        {
            EventManager.StopListening("EmitBascetParticle", emitBasketParticle);
            particle.SetActive(false);
        }
        void EmitBasketParticle()
        {
            // Turning it off first lets SetActive(true) re-enable it even when it is still active
            // from the last emit.
            particle.SetActive(false);
            particle.SetActive(true);
        }
    }
}
