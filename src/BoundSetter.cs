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
            float x = refImage.bounds.size.x;
            float num = 50f;
            float y = 1000f;
            Vector3 vector = mainCamera.ScreenToWorldPoint(new Vector2(0f, 0f));
            Vector3 vector2 = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, 0f));
            Vector3 vector3 = vector2 - vector;
            float num2 = vector3.x / 2f + num / 2f + x;
            colliders[0].size = new Vector2(num, y);
            colliders[0].offset = new Vector2(num2, 0f);
            colliders[1].size = new Vector2(num, y);
            colliders[1].offset = new Vector2(0f - num2, 0f);
        }
    }
}
