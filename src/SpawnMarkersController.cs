using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class SpawnMarkersController : MonoBehaviour
    {
        private UnityAction randomizeNewMarkersPos;

        [SerializeField]
        public Camera mainCamera;

        [SerializeField]
        public Transform L_startPos;

        [SerializeField]
        public Transform R_startPos;

        [SerializeField]
        public float xOffset;

        [Range(0f, 1f)]
        [SerializeField]
        public float verticalLimit;

        private Vector2 leftEdgePosition;

        private Vector2 rightEdgePosition;

        private void Awake()
        {
            randomizeNewMarkersPos = RandomizePosition;
            Start();
        }

        private void OnEnable()
        {
            EventManager.StartListening("BasketMarkersRandom", randomizeNewMarkersPos);
        }

        private void OnDisable()
        {
            EventManager.StopListening("BasketMarkersRandom", randomizeNewMarkersPos);
        }

        private void Start()
        {
            mainCamera = mainCamera.GetComponent<Camera>();
            CalculateEdges();
            SetStartPositions();
        }

        private void CalculateEdges()
        {
            leftEdgePosition = mainCamera.ScreenToWorldPoint(new Vector2(0, Screen.height / 2));
            rightEdgePosition = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height / 2));
        }

        private void SetStartPositions()
        {
            L_startPos.position = new Vector2(leftEdgePosition.x - xOffset, leftEdgePosition.y);
            R_startPos.position = new Vector2(rightEdgePosition.x + xOffset, rightEdgePosition.y);
        }

        private void RandomizePosition()
        {
            float num = PointsController.Instance.CurrentPoints * 1.5f;
            Vector2 t2 = mainCamera.ScreenToWorldPoint(new Vector2(0f, Screen.height));
            float num2;
            if (num < t2.y * verticalLimit)
            {
                num2 = Random.Range(0f - num, num);
            }
            else
            {
                num2 = Random.Range((0f - t2.y) * verticalLimit, t2.y * verticalLimit);
            }

            L_startPos.position = new Vector2(L_startPos.position.x, num2);
            R_startPos.position = new Vector2(R_startPos.position.x, num2);
        }
    }
}
