/*
 * Turns a pointer press on this UI element into the jump event chain, which also clears the touch
 * and board flags so each new shot starts fresh. SendJumpEvent is public so other code can trigger
 * the same jump without a pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace H.Games.Bouncy
{
    public class InputController : MonoBehaviour, IPointerDownHandler {

        public static InputController Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            SendJumpEvent();
        }

        public void SendJumpEvent()
        {
            EventManager.TriggerEvent("BallJump");
            EventManager.TriggerEvent("PlayBallParticle");
            EventManager.TriggerEvent("ResetTouch");
            EventManager.TriggerEvent("BoardReset");
        }
    }
}
