/*
 * Slides a basket inward from where it spawned and later back out, driven by string events from
 * EventManager. Start enlarges it and calls Show, which records both end points; Update then eases
 * the position each frame. When the slide-in ends, CalculateMovement starts listening for
 * BasketHide. That event's handler disables the trigger and collider and sets the hiding state, so
 * Update slides the basket back after a delay. BasketDamaged hides the renderers and BasketDestroy
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace H.Games.Bouncy
{
    public class BasketBehaviours : MonoBehaviour
    {
        #region Unity messages

        void Awake()
        {
            hideBasket = new UnityAction(HideBasket);
            destroyBasket = new UnityAction(DestroyBasket);
            damagedBasket = new UnityAction(DamagedBasket);
        }

        void OnEnable()
        {
            EventManager.StartListening("BasketDestroy", destroyBasket);
            EventManager.StartListening("BasketDamaged", damagedBasket);
        }

        void OnDisable()
        {
            EventManager.StopListening("BasketDestroy", destroyBasket);
            EventManager.StopListening("BasketHide", hideBasket);
            EventManager.StopListening("BasketDamaged", damagedBasket);
        }

        void Start()
        {
            // Each axis grows by its own size times scaleMultiplier, so a multiplier of 0.5 turns
            // an x scale of 2 into 3, while z is kept.
            transform.localScale = new Vector3(transform.localScale.x + transform.localScale.x*ScaleController.scaleMultiplier,
                transform.localScale.y + transform.localScale.y * ScaleController.scaleMultiplier, transform.localScale.z);
            Show();
        }

        public void Show()
        {
            // A call while the slide-in is still running is ignored, so the start point and timer
            // are not reset mid-move.
            if (isShowing) return;
            ShowBasket();
            basketDemaged.Resetbasket();

            basketDelayVar = basketDelay;
            startTime = Time.time;

            startPos = transform.position;
            // The end point moves toward x = 0 by basketXoffset: x = 5 with an offset of 2 gives
            // 3, and x = -5 gives -3.
            endPos = new Vector2(transform.position.x - basketXoffset*Mathf.Sign(transform.position.x),
                transform.position.y);

            distance = Vector2.Distance(startPos, endPos);
        }

        void Update()
        {
            if (isShowing) CalculateMovement(startPos, endPos);
            if (isHiding)
            {
                // Until the delay runs out, only the countdown runs. HideBasket already moved
                // startTime forward by the same delay, so the return slide's progress starts near
                // 0.
                if (basketDelayVar <= 0)
                {
                    CalculateMovement(endPos, startPos);
                }
                else
                {
                    basketDelayVar -= Time.deltaTime;
                }
            }

        }

        /// <summary>
        /// Symmetric S-curve on 0..1 that gives 0 at 0, 0.5 at 0.5 and 1 at 1. With easeAmount 1
        /// the power is 2, so x = 0.25 gives 0.0625 / (0.0625 + 0.5625) = 0.1.
        /// </summary>
        float Ease(float x)
        {
            var pow = easeAmount + 1;
            return Mathf.Pow(x, pow)/(Mathf.Pow(x, pow) + Mathf.Pow(1 - x, pow));
        }

        void CalculateMovement(Vector2 _startPos, Vector2 _endPos)
        {
            // Progress is time since startTime, times basketSpeed, divided by the full distance
            // and clamped to 0..1. With speed 4 and distance 2 the move ends 0.5 s after
            // startTime.
            var distCovered = (Time.time - startTime)*basketSpeed;
            var fractionOfJourney = distCovered/distance;
            fractionOfJourney = Mathf.Clamp01(fractionOfJourney);

            transform.position = Vector2.Lerp(_startPos, _endPos, Ease(fractionOfJourney));
            // The BasketHide listener is attached only here, not in OnEnable, so a hide request
            // during the slide-in is not received.
            if (isShowing && Ease(fractionOfJourney) >= 1)
            {
                isShowing = false;
                EventManager.StopListening("BasketHide", hideBasket);
                EventManager.StartListening("BasketHide", hideBasket);
            }
        }

        #endregion

        #region Private variables

        private UnityAction hideBasket;
        private UnityAction destroyBasket;
        private UnityAction damagedBasket;
        public BasketDamaged basketDemaged;
        public GameObject trigger;
        public Collider2D collider;
        public float basketSpeed;
        public float basketXoffset;
        public float easeAmount;
        public float basketDelay;
        [SerializeField] private List<Renderer> basketElements;

        private float basketDelayVar;
        private Vector2 startPos;
        private Vector2 endPos;
        private float startTime;
        private float distance;
        private bool isShowing = false;
        private bool isHiding = false;

        #endregion

        #region Private methods

        void HideBasket()
        {
            trigger.SetActive(false);
            collider.enabled = false;
            startTime = Time.time + basketDelayVar;
            isShowing = false;
            isHiding = true;
        }

        void ShowBasket()
        {
            SetBasketElements(true);
            trigger.SetActive(true);
            collider.enabled = true;
            isShowing = true;
            isHiding = false;
        }

        private void SetBasketElements(bool isActive)
        {
            var length = basketElements.Count;
            for (var i = 0; i < length; i++)
            {
                basketElements[i].enabled = isActive;
            }
        }

        void DestroyBasket()
        {
            Destroy(this.gameObject);
        }
        /// <summary>
        /// Show re-enables these renderers and restores the normal sprite.
        /// </summary>
        void DamagedBasket()
        {
            SetBasketElements(false);
            basketDemaged.DamagedBasket();
        }

        #endregion
    }
}
