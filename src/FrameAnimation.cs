/*
 * Cycles a SpriteRenderer through a list of sprites at a fixed interval using a coroutine. Start
 * shows the current frame and clears isPlaying. StartAnimation sets isPlaying and runs Animate,
 * which loops while the flag stays true. Pause and Resume stop or restart the coroutine without
 * changing isPlaying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace H.Games.Bouncy
{
    
    [RequireComponent(typeof(SpriteRenderer))]
    public class FrameAnimation : MonoBehaviour
    {
        #region Unity Messages

        void Start()
        {
            SetCurrentSprite();
            StopAnimation();
        }
        
        

        #endregion

        #region Private variables

        [SerializeField]
        private SpriteRenderer spriteRenderer;
        [SerializeField]
        private List<Sprite> frames;
        [SerializeField]
        private float time = 0.04f;
        private int currentFrame;
        private bool isPlaying;

        #endregion

        #region Other properties

        private Sprite GetCurrentSprite
        {
            // Indexes frames directly, so an empty list throws.
            get { return frames[currentFrame]; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Resetting currentFrame to 0 keeps the index inside the new list.
        /// </summary>
        public void SetUp(List<Sprite> spriteList)
        {
            frames = spriteList;
            currentFrame = 0;
            SetCurrentSprite();
        }

        public void StartAnimation()
        {
            // If it is already playing, the running coroutine and frame are left alone.
            if (isPlaying) return;

            isPlaying = true;
            StopAllCoroutines();
            StartCoroutine(Animate());
        }

        public void StopAnimation()
        {
            isPlaying = false;
        }

        public void PauseAnimation()
        {
            StopAllCoroutines();
        }

        public void ResumeAnimation()
        {
            // The restarted loop keeps running only if isPlaying is still true. After
            // StopAnimation it exits at once.
            StopAllCoroutines();
            StartCoroutine(Animate());
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Each pass shows a frame, waits time seconds (0.04 by default, about 25 frames a second)
        /// and then advances. StopAnimation takes effect after the current wait.
        /// </summary>
        private IEnumerator Animate()
        {
            while (isPlaying)
            {
                SetCurrentSprite();
                yield return new WaitForSeconds(time);
                IncrementFrame();
            }
        }

        private void IncrementFrame()
        {
            // Wraps to 0 after the last frame, so 3 frames play as 0, 1, 2, 0.
            if (currentFrame == frames.Count - 1)
            {
                currentFrame = 0;
            }
            else
            {
                currentFrame++;
            }
        }

        private void SetCurrentSprite()
        {
            spriteRenderer.sprite = GetCurrentSprite;
        }

        #endregion
    }
}
