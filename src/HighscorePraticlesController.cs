/*
 * Keeps its particle object inactive from Awake and activates it when HighscoreText fires while
 * this component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class HighscorePraticlesController : MonoBehaviour
    {
        [SerializeField] private GameObject particle;

        private UnityAction highscoreEvent;

        void Awake()
        {
            highscoreEvent = new UnityAction(Playparticles);
            particle.SetActive(false);
        }

        void OnEnable()
        {
            EventManager.StartListening("HighscoreText", highscoreEvent);
        }

        void OnDisable()
        {
            EventManager.StopListening("HighscoreText", highscoreEvent);
        }

        void Playparticles()
        {
            // Nothing here deactivates the object again, so a later HighscoreText leaves an
            // already active particle as it is.
            particle.SetActive(true);
        }
    }
}
