/*
 * Static PulseTimeBar fires the "pulse" trigger on the assigned Animator; each Awake replaces the
 * instance, so the last one wins.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class TimePulseAnimController : MonoBehaviour
    {
        public static TimePulseAnimController Instance;

        [SerializeField]
        private Animator animController;

        private void Awake()
        {
            Instance = this;
        }

        public void PulseTimeBar()
        {
            animController.SetTrigger("pulse");
        }
    }
}
