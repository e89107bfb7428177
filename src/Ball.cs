/*
 * Drives the ball's look from a BallSkinData: SetUp installs the skin's sprite, glow and particle
 * instance, SET_FIRE swaps to the inverted sprite and shows particles and glow, RESET_FIRE returns
 * to the normal sprite with both hidden, and SWITCH_BALL_POSITION restarts active particles.
 * isInversed keeps repeated fire events from replaying the swap.
 */
using DG.Tweening;
using H.Framework.Utils;
using UnityEngine;

namespace H.Games.Bouncy
{
    [System.Serializable]
    public class Ball : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer ballRenderer = default;
        [SerializeField] private SpriteRenderer glowObject = default;
        [SerializeField] private ParticleSystem particles = default;

        private BallSkinData ballData = default;
        private bool isInversed = default;

        private Sprite BallSkin
        {
            get { return ballData.BallSkin; }
        }

        private Sprite invertedBallSkin
        {
            get { return ballData.InvertedBallSkin; }
        }

        public void SetUp(BallSkinData ball)
        {
            ballData = ball;

            // The old particle object is removed at once and replaced by a fresh instance of the
            // skin's prefab parented to the ball, so only one exists.
            DestroyImmediate(particles.gameObject);
            particles = Instantiate(ball.Particles, transform);

            glowObject.sprite = ball.Glow;

            SetNormalSkin();
        }

        private void OnEnable()
        {
            EventManager.StartListening(BallEvents.SET_FIRE, InverseSkin);
            EventManager.StartListening(BallEvents.RESET_FIRE, SetNormalSkin);
            EventManager.StartListening(BallEvents.SWITCH_BALL_POSITION, RestartFire);
        }

        private void Awake()
        {
            SetNormalSkin();
        }

        private void SetNormalSkin()
        {
            isInversed = false;
            ballRenderer.sprite = BallSkin;
            StopFire();
        }

        private void InverseSkin()
        {
            // Repeated SET_FIRE events are ignored until RESET_FIRE clears the flag through
            // SetNormalSkin.
            if (isInversed) return;

            isInversed = true;

            Sequence barSequence = DOTween.Sequence();

            // OnComplete is attached to the sequence, not the first tween, so the sprite changes
            // only after the fade to black over 0.1s and the instant return to white; SetFire
            // below runs immediately, before the sprite swap.
            barSequence.Append(ballRenderer.DOColor(Color.black, 0.1f)).OnComplete(() => ballRenderer.sprite = invertedBallSkin);
            barSequence.Append(ballRenderer.DOColor(Color.white, 0));
            SetFire();
        }

        private void OnDisable()
        {
            EventManager.StopListening(BallEvents.SET_FIRE, InverseSkin);
            EventManager.StopListening(BallEvents.RESET_FIRE, SetNormalSkin);
            EventManager.StopListening(BallEvents.SWITCH_BALL_POSITION, RestartFire);
        }

        private void SetFire()
        {
            particles.gameObject.SetActive(true);
            glowObject.gameObject.SetActive(true);
        }

        private void StopFire()
        {
            particles.gameObject.SetActive(false);
            glowObject.gameObject.SetActive(false);
        }

        private void RestartFire()
        {
            // Only visible particles are restarted; toggling the object off and on replays them.
            if (particles.gameObject.activeSelf)
            {
                particles.gameObject.SetActive(false);
                particles.gameObject.SetActive(true);
            }
        }

        public ParticleSystem.MinMaxGradient GetParticlesStartColor()
        {
            return particles.main.startColor;
        }
    }
}
