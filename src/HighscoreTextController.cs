/*
 * Sets the highscore trigger on this object's Animator when HighscoreText fires. Destroy removes
 * the whole object.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class HighscoreTextController : MonoBehaviour
    {

        private UnityAction highscoreText;
        private Animator animController;

        void Awake()
        {
            highscoreText = new UnityAction(ShowHighscoreText);
        }
        void OnEnable()
        {
            EventManager.StartListening("HighscoreText", highscoreText);
        }
        void OnDisable()
        {
            EventManager.StopListening("HighscoreText", highscoreText);
        }

        // Use this for initialization
        void Start()
        {
            // animController is set only here, after OnEnable has already attached the listener.
            animController = this.gameObject.GetComponent<Animator>();
        }

        void ShowHighscoreText()
        {
            animController.SetTrigger("highscore");
        }

        public void Destroy()
        {
            Destroy(this.gameObject);
        }
    }
}
