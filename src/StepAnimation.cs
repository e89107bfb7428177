using System.Collections;
using UnityEngine;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Calls Animate once per step, time/steps seconds apart. It runs for `loops` loops, or forever
    /// when loops is -1.
    /// </summary>
    public abstract class StepAnimation : MonoBehaviour
    {
        #region Unity messages

        /// <summary>
        /// Structure of StepAnimation used in this script: Loop[Step[Animation]]
        /// </summary>
        private void OnEnable()
        {
            if (playOnEnable) Play();
        }

        public void Play()
        {
            // Counters restart at zero on every Play.
            stepsMadeInLoop = 0;
            loopsMade = 0;
            StartCoroutine(AnimateLoops());
        }

        /// <summary>
        /// If something disables this gameobject in the middle of animation, stop the coroutine
        /// </summary>
        private void OnDisable()
        {
            StopAllCoroutines();
        }

        #endregion

        #region Private variables

        [SerializeField]
        private float time;

        [SerializeField]
        private int steps;

        private int stepsMadeInLoop;
        private int loopsMade;

        #endregion

        #region Inspector variables

        [SerializeField]
        [Tooltip("-1 = Inf")]
        private int loops = -1;
        [SerializeField]
        private bool playOnEnable = true;

        #endregion

        #region Other properties

        /// <summary>
        /// Lets subclasses split their total change evenly across the steps.
        /// </summary>
        protected int Steps
        {
            get { return steps; }
        }

        #endregion

        #region Private methods

        private IEnumerator AnimateLoops()
        {
            // Check if number of performed loops does not exceed loop iteration number (or loop forever)
            while (loops == -1 || loopsMade < loops)
            {
                // Counting happens before Animate, so exactly steps × loops steps play. For
                // example, 4 steps and 1 loop give 4 Animate calls.
                IncreaseSteps();

                // Number of seconds divided by number of steps
                var timeStep = time / steps;

                // Animate this step
                Animate();

                yield return new WaitForSeconds(timeStep);
            }
        }

        /// <summary>
        /// Increase the number of steps, when reached - zero the stepsMade value and increasing loopsMade
        /// </summary>
        private void IncreaseSteps()
        {
            stepsMadeInLoop++;
            // A loop counts as done when its last step runs.
            if (stepsMadeInLoop == steps)
            {
                stepsMadeInLoop = 0;
                loopsMade++;
            }
            
        }

        protected abstract void Animate();

        #endregion
    }
}
