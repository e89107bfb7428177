/*
 * Shows, hides or restarts one aura GameObject in answer to the ball's START_AURA, STOP_AURA and
 * SWITCH_BALL_POSITION events; delegates are built once in Awake so OnDisable removes the exact
 * instances OnEnable added.
 */
using H.Games.Bouncy;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class AuraController : MonoBehaviour
    {
        private UnityAction startAura;
        private UnityAction stopAura;
        private UnityAction switchPos;

        public GameObject aura;

        private void Awake()
        {
            startAura = new UnityAction(StartAura);
            stopAura = new UnityAction(StopAura);
            switchPos = new UnityAction(SwitchPos);
        }

        private void OnEnable()
        {
            EventManager.StartListening(BallEvents.START_AURA, startAura);
            EventManager.StartListening(BallEvents.STOP_AURA, stopAura);
            EventManager.StartListening(BallEvents.SWITCH_BALL_POSITION, switchPos);
        }

        private void OnDisable()
        {
            EventManager.StopListening(BallEvents.START_AURA, startAura);
            EventManager.StopListening(BallEvents.STOP_AURA, stopAura);
            EventManager.StopListening(BallEvents.SWITCH_BALL_POSITION, switchPos);
        }

        private void Start()
        {
            aura.SetActive(false);
        }

        private void StartAura()
        {
            // Turning it off first re-runs its components' disable and enable, so a START_AURA
            // while already shown restarts it rather than doing nothing.
            aura.SetActive(false);
            aura.SetActive(true);
        }

        private void StopAura()
        {
            aura.SetActive(false);
        }

        private void SwitchPos()
        {
            // Only a visible aura is restarted after a position switch; a hidden one stays hidden.
            if (aura.activeSelf)
            {
                StopAura();
                StartAura();
            }
        }
    }
}
