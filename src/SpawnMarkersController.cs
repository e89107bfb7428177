/*
 * Positions the left and right spawn markers. At startup they sit xOffset beyond the screen edges
 * at mid height. On "BasketMarkersRandom" both move to one random height, whose range grows by 1.5
 * units per point up to verticalLimit of the screen-top world y.
 */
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
            // Start is called from Awake, so markers are placed before other objects start; Unity
            // still calls Start later, repeating it.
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
            // Screen.height / 2 is integer division, so an odd height rounds down half a pixel.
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
            // With 2 points the range is 3. With top y 5 and limit 0.8 the cap is 4, so height
            // falls in -3..3; at 4 points the range is 6 and -4..4 is used.
            float heightRange = PointsController.Instance.CurrentPoints * 1.5f;
            Vector2 screenTop = mainCamera.ScreenToWorldPoint(new Vector2(0f, Screen.height));
            float height;
            if (heightRange < screenTop.y * verticalLimit)
            {
                height = Random.Range(-heightRange, heightRange);
            }
            else
            {
                height = Random.Range(-screenTop.y * verticalLimit, screenTop.y * verticalLimit);
            }

            // Only y changes; the x set at startup is kept.
            L_startPos.position = new Vector2(L_startPos.position.x, height);
            R_startPos.position = new Vector2(R_startPos.position.x, height);
        }
    }
}
