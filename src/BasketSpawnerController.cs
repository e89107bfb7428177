/*
 * Places baskets alternately on the left and right on each BASKET_SPAWN. Each side's basket is
 * instantiated from the prefab on first use and afterwards reused by moving it to its start point
 * and calling Show; the right copy is mirrored by negating its x scale. BASKET_RESET_PARAMETERS
 * makes the next spawn left again.
 */
using H.Games.Bouncy;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BasketSpawnerController : MonoBehaviour
    {
        private enum BasketEnum { Left, Right };
        private UnityAction spawnBasket;
        private UnityAction resetParameters;

        public GameObject basketPrefab;
        public Transform L_startPos;
        public Transform R_startPos;

        BasketEnum basketToSpawn;

        private Vector2 startPos;

        // Left Baskets
        private BasketBehaviours l_basket;
        
        // Right Baskets
        private BasketBehaviours r_basket;

        private void Awake()
        {
            spawnBasket = new UnityAction(SpawnBasket);
            resetParameters = new UnityAction(ResetParameters);
            // Run here too, so the first spawn is on the left even without a reset event;
            // L_startPos is read here, so it must already be assigned.
            ResetParameters();
        }

        void OnEnable()
        {
            EventManager.StartListening(BasketEvents.BASKET_SPAWN, spawnBasket);
            EventManager.StartListening(BasketEvents.BASKET_RESET_PARAMETERS, resetParameters);
        }

        void OnDisable()
        {
            EventManager.StopListening(BasketEvents.BASKET_SPAWN, spawnBasket);
            EventManager.StopListening(BasketEvents.BASKET_RESET_PARAMETERS, resetParameters);
        }

        private void SpawnBasket()
        {
            // startPos is set to the current side before showing, then to the other side: after a
            // reset, spawns go left, right, left, and so on.
            if(basketToSpawn == BasketEnum.Left)
            {
                startPos = L_startPos.position;
                ShowLeft();
                basketToSpawn = BasketEnum.Right;
                startPos = R_startPos.position;
            }
            else
            {
                startPos = R_startPos.position;
                ShowRight();
                basketToSpawn = BasketEnum.Left;
                startPos = L_startPos.position;
            }
        }

        private void ShowLeft()
        {
            // Unity's == also treats a destroyed object as null, so a destroyed basket is
            // instantiated again.
            if (l_basket == null)
            {
                // A new left basket is placed at startPos by Instantiate and is not passed to
                // Show.
                l_basket = Spawn(basketPrefab, false);
            }
            else
            {
                Show(l_basket);
            }
        }

        private void ShowRight()
        {
            if (r_basket == null)
            {
                r_basket = Spawn(basketPrefab, true);
            }

            // Show runs for the right basket even right after it was created.
            Show(r_basket);
        }

        private BasketBehaviours Spawn(GameObject _basket, bool flip)
        {
            GameObject newBasket = Instantiate(_basket, startPos, Quaternion.identity);
            
            if(flip)
                newBasket.transform.localScale = new Vector3(-newBasket.transform.localScale.x, newBasket.transform.localScale.y, newBasket.transform.localScale.z);

            return newBasket.GetComponent<BasketBehaviours>();
        }

        private void Show(BasketBehaviours _basket)
        {
            _basket.transform.position = startPos;
            _basket.Show();
        }

        private void ResetParameters()
        {
            basketToSpawn = BasketEnum.Left;
            startPos = L_startPos.position;
        }
    }
}
