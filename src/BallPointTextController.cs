/*
 * Shows a +N text at a given transform, then tweens it upward by distance over time while fading
 * it out during the second half; Awake stores the latest instance in the static Instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    public class BallPointTextController : MonoBehaviour
    {
        public static BallPointTextController Instance;

        public Text textAmount;
        public float time;
        public float distance;

        private float EndValue
        {
            get { return transform.localPosition.y + distance; }
        }

        private void Awake()
        {
            Instance = this;
        }

        private void SetTweening()
        {
            // With time = 1 the rise takes 1s and the fade starts at 0.5s and lasts 0.5s; EndValue
            // is read from the local y at this moment.
            Sequence mySequence = DOTween.Sequence();

            mySequence
            .Append(transform.DOLocalMoveY(EndValue, time))
            .Insert((time / 2), textAmount.DOFade(0, (time / 2)));
        }

        public void ShowText(Transform _spawnPos, int _amount)
        {
            textAmount.text = "+" + _amount.ToString();
            textAmount.DOFade(1, 0);
            transform.position = _spawnPos.position;

            SetTweening();
        }
    }
}
