/*
 * Cycles a MeshRenderer through a list of materials at a fixed interval using a coroutine. Start
 * shows the current material and clears isPlaying. StartAnimation sets isPlaying and runs Animate,
 * which loops while the flag stays true. Pause and Resume stop or restart the coroutine without
 * changing isPlaying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace H.Games.Bouncy
{
    
    [RequireComponent(typeof(MeshRenderer))]
    public class FrameAnimationMaterial : MonoBehaviour
    {
        #region Unity Messages

        void Start()
        {
            SetCurrentMaterial();
            StopAnimation();
        }
        
        

        #endregion

        #region Private variables

        [SerializeField]
        private MeshRenderer meshRenderer;
        [SerializeField]
        private List<Material> frames;
        [SerializeField]
        private float time = 0.04f;
        private int currentFrame;
        private bool isPlaying;

        #endregion

        #region Other properties

        private Material GetCurrentMaterial
        {
            // Indexes frames directly, so an empty list throws.
            get { return frames[currentFrame]; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Resetting currentFrame to 0 keeps the index inside the new list.
        /// </summary>
        public void SetUp(List<Material> materialList)
        {
            frames = materialList;
            currentFrame = 0;
            SetCurrentMaterial();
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
        /// Each pass assigns a material, waits time seconds (0.04 by default, about 25 frames a
        /// second) and then advances. StopAnimation takes effect after the current wait.
        /// </summary>
        private IEnumerator Animate()
        {
            while (isPlaying)
            {
                SetCurrentMaterial();
                yield return new WaitForSeconds(time);
                IncrementFrame();
            }
        }

        private void IncrementFrame()
        {
            // Wraps to 0 after the last material, so 3 materials play as 0, 1, 2, 0.
            if (currentFrame == frames.Count - 1)
            {
                currentFrame = 0;
            }
            else
            {
                currentFrame++;
            }
        }

        private void SetCurrentMaterial()
        {
            meshRenderer.material = GetCurrentMaterial;
        }

        #endregion
    }
}
