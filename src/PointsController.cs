/*
 * Keeps the current run's score and reacts to new best scores. AddPoint raises the total, offers
 * it to PlayerSaveController as a possible best and pushes it to the gameplay interface. When the
 * save reports a record set during gameplay, the fireworks run. Start assumes
 * PlayerSaveController.Instance was already set in its Awake.
 */
using UnityEngine;
using H.Common;

namespace H.Games.Bouncy
{
    public class PointsController : MonoBehaviour
    {
        public static PointsController Instance;

        public int PointsBeforeContinue { get; private set; }
        public int CurrentPoints { get; private set; }

        bool IsHighscoreBeaten;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            PlayerSaveController.Instance.OnBestScoreChanged += OnBestScoreChanged;
        }

        private void OnDestroy()
        {
            PlayerSaveController.Instance.OnBestScoreChanged -= OnBestScoreChanged;
        }

        public void AddPoint(int _amount)
        {
            CurrentPoints += _amount;
            CheckBestScore();
            HCommon.GameplayInterface.UpdateScore(CurrentPoints);
        }

        public void ResetCounter()
        {
            CurrentPoints = 0;
            IsHighscoreBeaten = false;
        }

        void CheckBestScore()
        {
            PlayerSaveController.Instance.TrySetBestScore(CurrentPoints);
        }

        public void SetPointsBeforeContinue()
        {
            PointsBeforeContinue = CurrentPoints;
        }

        private void OnBestScoreChanged(long newScore, bool changedDuringGameplay)
        {
            if (changedDuringGameplay)
            {
                TriggerFireworks();
            }
        }

        private void TriggerFireworks()
        {
            // Fires at most once per run and never below 10 points. With a best of 4, reaching 5
            // sets a new best but shows nothing, reaching 10 celebrates, and later points stay
            // quiet until ResetCounter clears the flag.
            if (IsHighscoreBeaten || CurrentPoints < 10)
            {
                return;
            }

            IsHighscoreBeaten = true;
            EventManager.TriggerEvent("Fireworks");
            EventManager.TriggerEvent("HighscoreText");
            SoundsController.Instance.Highscore();
        }
    }
}
