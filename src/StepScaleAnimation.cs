/*
 * Moves the object's uniform scale from fromSize toward toSize in equal steps. When the next step
 * would pass toSize, it snaps back to fromSize first.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class StepScaleAnimation : StepAnimation
    {
        #region Unity Messages

        void Awake()
        {
            transform.localScale = GetVectorBySize(fromSize);
        }

        #endregion

        #region Private variables

        [SerializeField]
        private float fromSize;
        [SerializeField]
        private float toSize;

        #endregion

        #region Protected  methods

        protected override void Animate()
        {
            var val = (toSize - fromSize) / Steps;

            // True once x is within half a step of toSize or past it. From 1 to 2 over 4 steps,
            // val is 0.25; at x = 2 the test gives 0.125 * 0.25 > 0, so the scale resets to 1 and
            // becomes 1.25.
            if ((transform.localScale.x + val / 2 - toSize) * val > 0)
            {
                transform.localScale = GetVectorBySize(fromSize);
            }

            transform.localScale += GetVectorBySize(val);
        }

        #endregion

        #region PriVate  methods

        private static Vector3 GetVectorBySize(float size)
        {
            return Vector3.one*size;
        }

        #endregion
    }
}
