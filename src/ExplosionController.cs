/*
 * Plays the assigned particle system whenever the BallExplosion event fires, listening only while
 * the component is enabled. The handler delegate is built once in Awake and reused for both
 * registering and unregistering.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class ExplosionController : MonoBehaviour {

        UnityAction explosion;

        public ParticleSystem explosionParticle;

        private void Awake()
        {
            explosion = new UnityAction(Explosion);
        }

        private void OnEnable()
        {
            EventManager.StartListening("BallExplosion", explosion);
        }

        private void OnDisable()
        {
            EventManager.StopListening("BallExplosion", explosion);
        }

        void Explosion()
        {
            explosionParticle.Play();
        }
    }
}
