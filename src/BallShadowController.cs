/*
 * Keeps a shadow under the ball on a fixed ground line, shrinking and fading it as the ball rises;
 * on SWITCH_BALL_POSITION it pops from 0 back to its last size while LateUpdate stops overriding
 * the scale.
 */
using DG.Tweening;
using H.Games.Bouncy;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BallShadowController : MonoBehaviour
    {
        [SerializeField] private GameObject ball = default;
        [SerializeField] private SpriteRenderer spriteRenderer = default;

        private float distance;
        private bool isSwitchingPos;
        private float currentSize;

        private UnityAction switchPosition;

        private void Awake()
        {
            switchPosition = new UnityAction(SwitchPosition);
        }

        private void OnDisable()
        {
            EventManager.StopListening(BallEvents.SWITCH_BALL_POSITION, switchPosition);
        }

        private void OnEnable()
        {
            EventManager.StartListening(BallEvents.SWITCH_BALL_POSITION, switchPosition);
        }

        private void SwitchPosition()
        {
            isSwitchingPos = true;

            Sequence sequence = DOTween.Sequence();

            // The tween target is the last size computed before the switch.
            sequence
            .Append(transform.DOScale(0, 0.02f))
            .Append(transform.DOScale(currentSize, 0.2f))
            .OnComplete(() => isSwitchingPos = false);
        }

        public void SetUp(Sprite shadowSprite)
        {
            spriteRenderer.sprite = shadowSprite;
        }

        private void LateUpdate()
        {
            // Position tracks the ball's x every frame, even during the switch tween; only the
            // scale and colour updates below are paused.
            transform.position = new Vector2(ball.transform.position.x, -8.4f);
            transform.rotation = Quaternion.Euler(Vector3.zero);

            if (isSwitchingPos)
            {
                return;
            }

            distance = Vector2.Distance(ball.transform.position, transform.position);
            distance = Mathf.Clamp(distance, 0.01f, float.MaxValue);
            // Size falls 1/20 per unit of height, within 0.5 to 1: a ball 4 units above gives 0.8,
            // anything 10 or more gives 0.5.
            currentSize = 1 - (distance / 20);
            currentSize = Mathf.Clamp(currentSize, 0.5f, 1);
            transform.localScale = new Vector2(currentSize, currentSize);

            // The same value becomes the alpha, so the shadow fades as it shrinks.
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, currentSize);
        }
    }
}
