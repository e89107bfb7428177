/*
 * Each time the object is enabled, fades its sprite in from transparent over showTime. Hide fades
 * it out over hideTime and then deactivates the object.
 */
using UnityEngine;
using DG.Tweening;

namespace H.Games.Bouncy
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class FadeInOut : MonoBehaviour
    {
        #region Private variables

        private SpriteRenderer spriteRenderer;

        [SerializeField] private float showTime;
        [SerializeField] private float hideTime;

        #endregion
    
        #region Other properties

        /// <summary>
        /// Fetches the renderer on first use, so OnEnable can use it without an earlier setup step.
        /// </summary>
        private SpriteRenderer SpriteRenderer
        {
            get
            {
                if (spriteRenderer == null) spriteRenderer = GetComponent<SpriteRenderer>();

                return spriteRenderer;
            }
        }

        #endregion

        #region Unity messages

        void OnEnable()
        {
            // A zero-length fade to 0 makes the sprite transparent before the fade-in starts.
            SpriteRenderer.DOFade(0, 0);
            SpriteRenderer.DOFade(1, showTime);
        }

        #endregion

        #region Public methods

        public void Hide()
        {
            SpriteRenderer.DOFade(0, hideTime).OnComplete(() => gameObject.SetActive(false));
        }

        #endregion
    }
}
