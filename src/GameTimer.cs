/*
 * Counts down the time the player has to score and shows it on a fill bar, driven by the
 * LaunchTimer, StopTimer and ResetTimer events it listens to while enabled. Each launch shortens
 * the allowed time toward a screen-dependent minimum, and Update fires Buzzer once at a quarter
 * left and GameOver at zero.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    public class GameTimer : MonoBehaviour
    {
        public static GameTimer Instance;

        private UnityAction launchTimer;
        private UnityAction stopTimer;
        private UnityAction resetTimer;

        [SerializeField]
        private Image timeBar;

        /// <summary>
        /// While set, Update returns early, so the countdown and bar freeze and time never runs
        /// out.
        /// </summary>
        public bool cheatTimeToScore;

        private float timeLeft;
        private bool isCountingDown;
        private bool isBuzzerTriggered;

        public float TimeToScore { get; private set; }

        private static DifficultyConfig Difficulty
        {
            get => PlayerSaveController.Instance.GetDifficulty;
        }

        private static float MinTimeToScore
        {
            // A wider screen raises the minimum: with 1 + 2 × 1080 / 1920 the minimum is 2.125 s.
            get => Difficulty.MinDelayToScore + Difficulty.ExtraMinDelayByRatio * Screen.width / Screen.height;
        }

        private void Awake()
        {
            Instance = this;
            launchTimer = new UnityAction(LaunchTimer);
            stopTimer = new UnityAction(StopTimer);
            resetTimer = new UnityAction(ResetTimer);
        }

        private void OnEnable()
        {
            EventManager.StartListening("LaunchTimer", launchTimer);
            EventManager.StartListening("StopTimer", stopTimer);
            EventManager.StartListening("ResetTimer", resetTimer);
        }

        private void OnDisable()
        {
            EventManager.StopListening("LaunchTimer", launchTimer);
            EventManager.StopListening("StopTimer", stopTimer);
            EventManager.StopListening("ResetTimer", resetTimer);
        }

        private void Update()
        {
            if (!isCountingDown || cheatTimeToScore)
            {
                return;
            }

            timeLeft -= Time.deltaTime;
            timeBar.fillAmount = Mathf.Clamp01(timeLeft / TimeToScore);

            // Once per launch: with TimeToScore 4 the buzzer fires when 1 s is left.
            if (!isBuzzerTriggered && timeLeft <= TimeToScore / 4)
            {
                isBuzzerTriggered = true;
                EventManager.TriggerEvent("Buzzer");
            }

            if (timeLeft <= 0)
            {
                // Counting stops before GameOver is raised, so that event fires once per launch.
                isCountingDown = false;
                SoundsController.Instance.TimeOut();
                EventManager.TriggerEvent("GameOver");
            }
        }

        public bool IsCountingDown()
        {
            return isCountingDown;
        }

        private void LaunchTimer()
        {
            // The first launch uses the maximum; later ones move a share toward the minimum, e.g.
            // max 6, min 2, factor 0.25 gives 6, then 5, then 4.25.
            TimeToScore = TimeToScore > 0 ? Mathf.Lerp(TimeToScore, MinTimeToScore, Difficulty.ChangeDelayFactor) : Difficulty.MaxDelayToScore;
            timeLeft = TimeToScore;
            timeBar.fillAmount = 1;
            isBuzzerTriggered = false;
            isCountingDown = true;
            EventManager.TriggerEvent("ResetBuzzer");
        }

        private void StopTimer()
        {
            isCountingDown = false;
        }

        private void ResetTimer()
        {
            // TimeToScore is kept, so the next launch shortens further from the last value.
            StopTimer();
            timeBar.fillAmount = 1;
            EventManager.TriggerEvent("ResetBuzzer");
        }
    }
}
