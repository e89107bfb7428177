/*
 * Runs the game session on top of the HCommon game flow. It resets time scale, subscribes to
 * start, end, restart, continue and pause callbacks, then places the ball and raises setup events.
 * Play and continue mark gameplay as running and spawn coins; "GameOver" tears the round down and
 * reports the loss. Pausing stores the current time scale and sets it to zero, and resuming
 * restores it.
 */
using H.Common;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class MenuEvents : MonoBehaviour
    {
        private UnityAction gameOverEvent;

        public BallController ball;

        public GameObject timeBar;

        /// <summary>
        /// Set by play and continue and cleared by gameplay end; pause requests while it is false
        /// are ignored, so no pause window opens outside play.
        /// </summary>
        private bool isGameplayStarted;

        private float uiCachedTimeScale = 1f;

        private void Awake()
        {
            Time.timeScale = 1f;
            gameOverEvent = OnGameOver;
        }

        private void OnEnable()
        {
            EventManager.StartListening("GameOver", gameOverEvent);
            HCommon.Game.OnGameplayStart += OnPlayPressed;
            HCommon.Game.OnGameplayEnd += OnGameplayEnded;
            HCommon.Game.OnGameRestart += OnRestartPressed;
            HCommon.Game.OnGameContinue += OnContinuePressed;
            HCommon.Game.OnGamePaused += OnGamePaused;
            // Handlers are subscribed first so any callback raised during GameStart reaches them.
            HCommon.Game.GameStart();
            HCommon.GameplayInterface.Create(HCommon.Config.GetGameConfig().Font);
        }

        private void OnDisable()
        {
            EventManager.StopListening("GameOver", gameOverEvent);
        }

        private void Start()
        {
            ball.transform.position = new Vector2(2.23f, -4f);
            ball.Activate();
            EventManager.TriggerEvent("BasketSpawn");
            EventManager.TriggerEvent("ScaleGameObjects");
            EventManager.TriggerEvent("ScaleBall");
            EventManager.TriggerEvent("GameStarted");
        }

        private void OnPausePressedUI()
        {
            // An already stopped clock leaves the cached scale alone, so a second pause cannot
            // store 0 and keep the game frozen after resume.
            if (Mathf.Approximately(Time.timeScale, 0f))
            {
                return;
            }

            uiCachedTimeScale = Time.timeScale;
            Time.timeScale = 0f;
        }

        private void OnResumePressedUI()
        {
            Time.timeScale = uiCachedTimeScale;
        }

        private void OnGamePaused(PauseState state)
        {
            if (state.isGamePaused)
            {
                if (!isGameplayStarted)
                {
                    return;
                }

                HCommon.Windows.OpenPause();
                OnPausePressedUI();
            }
            else
            {
                OnResumePressedUI();
            }
        }

        private void OnPlayPressed()
        {
            isGameplayStarted = true;
            CoinSpawner.Instance.StartSpawningCoins();
            InputController.Instance.SendJumpEvent();
            SoundsController.Instance.Whistle();
            EventManager.TriggerEvent("GameStarted");
        }

        private void OnGameplayEnded()
        {
            isGameplayStarted = false;
        }

        private void OnRestartPressed()
        {
            // Time scale persists across scene loads, so a paused zero is cleared before
            // reloading.
            Time.timeScale = 1f;
            HCommon.Scenes.LoadStartupScene();
        }

        /// <summary>
        /// Continue restores the points held before continuing, puts the ball at (2, 0) and shows
        /// the time bar. It then re-randomizes markers, respawns the basket, switches off every
        /// combo and lighting effect and resets combo and timer. Listeners run immediately, in this
        /// order.
        /// </summary>
        private void OnContinuePressed()
        {
            isGameplayStarted = true;
            CoinSpawner.Instance.StartSpawningCoins();
            PointsController.Instance.SetPointsBeforeContinue();
            ball.transform.position = new Vector2(2f, 0f);
            ball.Activate();
            timeBar.SetActive(true);
            EventManager.TriggerEvent("BasketMarkersRandom");
            EventManager.TriggerEvent("BasketResetParameters");
            EventManager.TriggerEvent("BasketSpawn");
            EventManager.TriggerEvent("SuperComboStop");
            EventManager.TriggerEvent("ComboStop");
            EventManager.TriggerEvent("BeachComboStop");
            EventManager.TriggerEvent("BeachSuperComboStop");
            EventManager.TriggerEvent("StadiumLightsSupercomboOff");
            EventManager.TriggerEvent("StadiumLightsComboOff");
            EventManager.TriggerEvent("CityTurnOffLights");
            EventManager.TriggerEvent("ResetCombo");
            EventManager.TriggerEvent("ResetTimer");
        }

        /// <summary>
        /// Stops basket, timer, ball, fire, aura, combo and coins, shows the best score, reports
        /// the loss to HCommon and hides the time bar.
        /// </summary>
        private void OnGameOver()
        {
            EventManager.TriggerEvent("BasketDestroy");
            EventManager.TriggerEvent("StopTimer");
            EventManager.TriggerEvent("RestartBall");
            EventManager.TriggerEvent("ResetFire");
            EventManager.TriggerEvent("StopAura");
            EventManager.TriggerEvent("ResetCombo");
            CoinSpawner.Instance.StopSpawningCoins();
            ball.Deactivate(true);
            EventManager.TriggerEvent("ShowBestScore");
            HCommon.Game.GameLost();
            timeBar.SetActive(false);
        }

        private void OnDestroy()
        {
            HCommon.Game.OnGameplayStart -= OnPlayPressed;
            HCommon.Game.OnGameplayEnd -= OnGameplayEnded;

            HCommon.Game.OnGameRestart -= OnRestartPressed;
            HCommon.Game.OnGameContinue -= OnContinuePressed;
            HCommon.Game.OnGamePaused -= OnGamePaused;
        }
    }
}
