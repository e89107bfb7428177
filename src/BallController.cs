/*
 * Moves the ball physically in answer to EventManager events. The Rigidbody2D is held Static from
 * Start until the first Jump restores its original body type; each Jump then sets a fixed velocity
 * and spin. ReverseMovement flips horizontal speed and spin, RestartBall restores the values
 * captured in Start, SwitchPosition mirrors the ball across x = 0, and Activate and Deactivate
 * show, hide or shrink it.
 */
using DG.Tweening;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BallController : MonoBehaviour
    {
        private UnityAction jump;
        private UnityAction switchPosition;
        private UnityAction reverseMovement;
        private UnityAction restartBall;
        private UnityAction scaleBall;
        private UnityAction resetBallPos;

        private Rigidbody2D rb2D;
        private float offset;

        // Var for restart the ball 
        private float startSpeedX;
        private float startRotation;
        private Vector3 startSize;

        public float speedX;
        public float speedY;
        public float rotationSpeed;
        private RigidbodyType2D targetRigidbodyType;
        private void Awake()
        {
            jump = new UnityAction(Jump);
            switchPosition = new UnityAction(SwitchPosition);
            reverseMovement = new UnityAction(ReverseMovement);
            restartBall = new UnityAction(RestartBall);
            scaleBall = new UnityAction(ScaleBall);
            resetBallPos = new UnityAction(ResetBallPos);
        }

        void Start()
        {
            rb2D = gameObject.GetComponent<Rigidbody2D>();
            // The inspector's body type is remembered and the body made Static so the ball stays
            // still until Jump switches it back.
            targetRigidbodyType = rb2D.bodyType;
            rb2D.bodyType = RigidbodyType2D.Static;

            // Captured once so RestartBall can undo any number of ReverseMovement flips.
            startSpeedX = speedX;
            startRotation = rotationSpeed;

            startSize = transform.localScale;
        }

        private void OnEnable()
        {
            EventManager.StartListening(BallEvents.BALL_JUMP, jump);
            EventManager.StartListening(BallEvents.SWITCH_BALL_POSITION, switchPosition);
            EventManager.StartListening(BallEvents.REVERSE_MOVEMENT, reverseMovement);
            EventManager.StartListening(BallEvents.RESTART_BALL, restartBall);
            EventManager.StartListening(BallEvents.SCALE_BALL, scaleBall);
            EventManager.StartListening(BallEvents.RESET_BALL_POS, resetBallPos);
        }

        private void OnDisable()
        {
            EventManager.StopListening(BallEvents.BALL_JUMP, jump);
            EventManager.StopListening(BallEvents.SWITCH_BALL_POSITION, switchPosition);
            EventManager.StopListening(BallEvents.REVERSE_MOVEMENT, reverseMovement);
            EventManager.StopListening(BallEvents.RESTART_BALL, restartBall);
            EventManager.StopListening(BallEvents.SCALE_BALL, scaleBall);
            EventManager.StopListening(BallEvents.RESET_BALL_POS, resetBallPos);
        }

        private void Jump()
        {
            // Jumps are ignored while time is stopped.
            if (Time.timeScale == 0)
            {
                return;
            }

            if (rb2D.bodyType != targetRigidbodyType)
            {
                rb2D.bodyType = targetRigidbodyType;
            }

            // Velocity is replaced, not added to, so every jump gives the same launch regardless
            // of how fast the ball was falling.
            rb2D.velocity = new Vector2(speedX, speedY);
            rb2D.angularVelocity = rotationSpeed;

            SoundsController.Instance.AddForce();
        }

        private void SwitchPosition()
        {
            Vector2 _currentPos, _targetPos;

            int _xDirection = -1;   // to switch from the offset to the other
            _currentPos = gameObject.transform.position;

            // The ball moves 0.2 toward the centre and is then mirrored: x = -3 becomes (-3 + 0.2)
            // * -1 = 2.8, x = 3 becomes -2.8, and x = 0 takes the else branch to 0.2.
            if (_currentPos.x < 0)
            {
                _targetPos = new Vector2((_currentPos.x + 0.2f) * _xDirection, _currentPos.y);
            }
            else
            {
                _targetPos = new Vector2((_currentPos.x - 0.2f) * _xDirection, _currentPos.y);
            }

            gameObject.transform.position = _targetPos;
        }
        
        private void ReverseMovement()
        {
            // Flipping signs means two calls cancel each other.
            speedX = speedX * -1;   // to reverse ball enviroment movement
            rotationSpeed = rotationSpeed * -1; // to reverse ball rotation
        }

        private void RestartBall()
        {
            speedX = startSpeedX;
            rotationSpeed = startRotation;
        }

        private void ResetBallPos()
        {
            gameObject.transform.position = new Vector2(0.0f, 0.0f);
        }

        private void ScaleBall()
        {
            // Growth compounds per call: with a multiplier of 0.1, scale 1 becomes 1.1, then 1.21;
            // z is left alone until Activate resets it.
            transform.localScale = new Vector3(transform.localScale.x + transform.localScale.x * ScaleController.scaleMultiplier, transform.localScale.y + transform.localScale.y * ScaleController.scaleMultiplier, transform.localScale.z);
        }

        public void Activate()
        {
            gameObject.SetActive(true);
            // Restoring startSize undoes ScaleBall growth and the shrink to 0 from
            // Deactivate(true).
            transform.localScale = startSize;
        }

        public void Deactivate(bool withParticles = false)
        {
            if (withParticles)
            {
                // The destroy effect is spawned unparented at the ball's position, so it keeps
                // playing after the ball is hidden.
                ParticleSystem particle = Instantiate(BallSkinController.GetInstance().GetCurrentBallData().DestroyParticles);
                particle.transform.position = transform.position;
                
                // The object stays active while it shrinks to 0 over 0.2s; the callback then hides
                // it through the plain path.
                transform.DOScale(0, 0.2f).OnComplete(() => Deactivate());
                SoundsController.Instance.PlayScoreNet();
                return;
            }
            gameObject.SetActive(false);
        }
    }
}
