/*
 * Collectible coin that drifts in a looping path around its spawn point and grants one currency
 * unit when the Ball touches it. It shrinks and destroys itself on pickup or after lifeTime
 * seconds.
 */
using UnityEngine;
using DG.Tweening;

namespace H.Games.Bouncy
{

    public class CoinBehaviour : MonoBehaviour
    {
        private bool isCollected = false;
        void Start()
        {
            Invoke("Hide", lifeTime);

            Vector3 pointA = transform.position;
            // The offsets are added to the spawn point: 0.2 right and up, then 0.2 left and up,
            // then back. Each leg takes 2 seconds, so one loop lasts 6 seconds.
            Vector3 pointB = new Vector3(1.0f, 1f, 0f)*0.2f;
            Vector3 pointC = new Vector3(-1.0f, 1f, 0f)*0.2f;

            Sequence sequence = DOTween.Sequence();
            sequence.Append(transform.DOMove(pointA + pointB, 2f, false ).SetEase(Ease.Linear));
            sequence.Append(transform.DOMove(pointA + pointC, 2f, false).SetEase(Ease.Linear));
            sequence.Append(transform.DOMove(pointA, 2f, false).SetEase(Ease.Linear));
            sequence.SetLoops(-1, LoopType.Restart);
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            // isCollected stops a second pickup while the shrink tween is still running.
            if (!isCollected && other.CompareTag("Ball"))
            {
                isCollected = true;
                PlayerSaveController.Instance.AddCurrency(1);
                Hide();
                SoundsController.Instance.CollectStar();
                ParticlesActivate();
            }
        }

        private void Hide()
        {
            // Scales to 0 over 0.2 seconds, then destroys the object through the tween's callback.
            transform.DOScale(0f, 0.2f).OnComplete(Destroy);
        }

        public void Destroy()
        {
            Destroy(this.gameObject);
        }

        #region Private variables
        [SerializeField] private float lifeTime;
        [SerializeField] private GameObject particles;
        #endregion

        #region Private methods

        private void ParticlesActivate()
        {
            var spawnedParticles = Instantiate(particles);
            spawnedParticles.transform.position = this.transform.position;
        }

        #endregion
    }
}
