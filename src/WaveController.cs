/*
 * Plays a wave effect by toggling a child object: hidden on Start, restarted on each "PlayWave",
 * and hidden when this component is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class WaveController : MonoBehaviour
    {
        private UnityAction playWave;

        public GameObject wave;

        private void Awake()
        {
            playWave = StartWave;
        }

        private void OnEnable()
        {
            EventManager.StartListening("PlayWave", playWave);
        }

        private void OnDisable()
        {
            EventManager.StopListening("PlayWave", playWave);
            StopWave();
        }

        private void Start()
        {
            wave.SetActive(false);
        }

        private void StartWave()
        {
            // Turning it off first makes reactivation rerun the wave's OnEnable, restarting it
            // even when already showing.
            wave.SetActive(false);
            wave.SetActive(true);
        }

        private void StopWave()
        {
            wave.SetActive(false);
        }

        /// <summary>
        /// Restarts the wave only when it is currently active.
        /// </summary>
        private void SwitchPos()
        {
            if (wave.activeSelf)
            {
                StopWave();
                StartWave();
            }
        }
    }
}
