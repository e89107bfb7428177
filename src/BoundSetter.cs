/*
 * On Start, sizes the first two BoxCollider2D components on this object as 50-by-1000 walls just
 * outside the right and left screen edges. Fewer than two colliders throws.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class BoundSetter : MonoBehaviour
    {
        [SerializeField]
        public Sprite refImage;

        [SerializeField]
        public Camera mainCamera;

        private BoxCollider2D[] colliders;

        private void Start()
        {
            colliders = GetComponents<BoxCollider2D>();
            ColliderSettings();
        }

        private void ColliderSettings()
        {
            float refWidth = refImage.bounds.size.x;
            float boundWidth = 50f;
            float boundHeight = 1000f;
            Vector3 screenLeft = mainCamera.ScreenToWorldPoint(new Vector2(0f, 0f));
            Vector3 screenRight = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, 0f));
            Vector3 screenSpan = screenRight - screenLeft;
            // Half the visible world width plus half the wall width plus the sprite width. With a
            // 10-unit view and a 1-unit sprite this is 5 + 25 + 1 = 31, so each wall's inner face
            // sits one sprite width beyond the screen edge.
            float boundOffset = screenSpan.x / 2f + boundWidth / 2f + refWidth;
            colliders[0].size = new Vector2(boundWidth, boundHeight);
            colliders[0].offset = new Vector2(boundOffset, 0f);
            colliders[1].size = new Vector2(boundWidth, boundHeight);
            colliders[1].offset = new Vector2(-boundOffset, 0f);
        }
    }
}
