/*
 * Rotates the object about its z axis by angle divided by Steps on each step, so one full loop
 * turns it angle degrees.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class StepRotateAnimation : StepAnimation
    {
        [SerializeField]
        private float angle;

        protected override void Animate()
        {
            var angleVal = angle / Steps;

            transform.Rotate(Vector3.forward, angleVal);
        }
    }
}
