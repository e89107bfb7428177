/*
 * Plays one particle system whenever PLAY_BALL_PARTICLE or ENVI_TOUCHED fires; a single cached
 * delegate serves both subscriptions.
 */
using DG.Tweening;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BallParticleController : MonoBehaviour
    {
        private UnityAction emitBallParticle;

        public ParticleSystem particle;

        private void Awake()
        {
            emitBallParticle = new UnityAction(Emit);
        }

        private void OnEnable()
        {
            EventManager.StartListening(BallEvents.PLAY_BALL_PARTICLE, emitBallParticle);
            EventManager.StartListening(BallEvents.ENVI_TOUCHED, emitBallParticle);
        }
        private void OnDisable()
        {
            EventManager.StopListening(BallEvents.PLAY_BALL_PARTICLE, emitBallParticle);
            EventManager.StopListening(BallEvents.ENVI_TOUCHED, emitBallParticle);
        }

        public void SetUp(ParticleSystem jumpParts)
        {
            // The current system is destroyed at once and replaced by an instance of the given
            // prefab parented here, so Emit plays the newest one.
            DestroyImmediate(particle.gameObject);
            particle = Instantiate(jumpParts, transform);
        }

        private void Emit()
        {
            particle.Play();
        }
    }
}
