/*
 * Ties the app lifecycle to the shared game session: pausing or quitting ends it through
 * HCommon.Game, resuming starts it, and while enabled the session's start and end events switch
 * Physics2D.velocityThreshold between 5 and 1.
 */
using H.Common;
using UnityEngine;

namespace H.Games.Bouncy
{
    public class AnalyticsEventsController : MonoBehaviour
    {
        private static AnalyticsEventsController Instance;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                // Any later copy removes its whole GameObject, keeping the first one in the static
                // field.
                DestroyImmediate(gameObject);
            }
        }

        private void OnGameStarted()
        {
            // Contacts slower than this relative speed do not bounce, so raising it damps small
            // bounces during play.
            Physics2D.velocityThreshold = 5;
        }

        private void OnGameEnded()
        {
            Physics2D.velocityThreshold = 1;
        }

        private void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                HCommon.Game.GameEnded();
            }
            else
            {
                HCommon.Game.GameStart();
            }
        }

        private void OnApplicationQuit()
        {
            HCommon.Game.GameEnded();
        }

        private void OnEnable()
        {
            HCommon.Game.OnGameStarted += OnGameStarted;
            HCommon.Game.OnGameEnded += OnGameEnded;
        }

        private void OnDisable()
        {
            HCommon.Game.OnGameStarted -= OnGameStarted;
            HCommon.Game.OnGameEnded -= OnGameEnded;
        }
    }
}
