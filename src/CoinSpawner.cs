using UnityEngine;
using DG.Tweening;
using H.Games.Bouncy;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Spawns a coin prefab at a random point inside camera-derived bounds, on a repeating timer.
    /// </summary>
    public class CoinSpawner : MonoBehaviour
    {
        public static CoinSpawner Instance;

        public GameObject coinPrefab; 		// Our prefab object that will be spawn in the game
        public Camera mainCamera;			// A reference to our game camera
                                            // The time remaining before the next bonus coin spawn

        public float TimeToNextCoin
        {
            // Read from the difficulty config on every access, so a changed value applies the next
            // time the timer is reset.
            get => PlayerSaveController.Instance.GetDifficulty.StarsSpawnTime;
        }
        public float percentageLimit;	// The area limit in percentage of the camera view

        private float timer;

        private bool startSpwaning;

        private float h_limit, v_limit;	// New position limits for horizontal and vertical axis

        Vector2 horizontalLimits;		// Limits in units for horizontal
        Vector2 verticalLimits;         // Limits in units for vertical

        private void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            mainCamera = mainCamera.GetComponent<Camera>();
            timer = TimeToNextCoin;

            DefineBounds();
        }

        void Update()
        {
            // While the game timer is not counting down, the spawn timer is frozen rather than
            // reset.
            if (!GameTimer.Instance.IsCountingDown())
            {
                return;
            }

            if (startSpwaning)
            {
                // SpawnCoin resets the timer itself, so at most one coin spawns per frame.
                if (timer <= 0)
                {
                    SpawnCoin();
                }
                else
                {
                    timer -= Time.deltaTime;
                }
            }
        }

        void DefineBounds()
        {
            // The range is mirrored around x = 0, using the world x of the right screen edge and
            // its negation.
            horizontalLimits = new Vector2(-mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x, mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x);
            // The lower bound is the negated world y of the top edge; the upper bound is the world
            // y at 75% of screen height.
            verticalLimits = new Vector2(-mainCamera.ScreenToWorldPoint(new Vector2(0, Screen.height)).y, mainCamera.ScreenToWorldPoint(new Vector2(0, Screen.height * 0.75f)).y);
        }

        void RandomPosition()
        {
            // Example: limits (-5, 5) with percentageLimit 0.8 give x in [-4, 4]. Vertical doubles
            // the factor, so (-5, 2.5) with 0.4 gives y in [-4, 2].
            h_limit = Random.Range(horizontalLimits.x, horizontalLimits.y) * percentageLimit;
            v_limit = Random.Range(verticalLimits.x, verticalLimits.y) * percentageLimit * 2;
        }

        void SpawnCoin()
        {
            timer = TimeToNextCoin;
            RandomPosition();
            Instantiate(coinPrefab, new Vector2(h_limit, v_limit), Quaternion.identity);
        }

        public void StartSpawningCoins()
        {
            // Restarts the full delay, so no coin appears the moment spawning starts.
            timer = TimeToNextCoin;
            startSpwaning = true;
        }

        public void StopSpawningCoins()
        {
            startSpwaning = false;
        }
    }
}
