/*
 * Shows a tutorial hint at the ball's screen position on "GameStarted" and destroys its own object
 * at the first "BallJump".
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class TutorialController : MonoBehaviour
    {
        [SerializeField]
        private Animator anim;

        private void OnEnable()
        {
            EventManager.StartListening("BallJump", OnBallJump);
            EventManager.StartListening("GameStarted", OnGameStarted);
        }

        private void OnDisable()
        {
            EventManager.StopListening("BallJump", OnBallJump);
            EventManager.StopListening("GameStarted", OnGameStarted);
        }

        private void OnBallJump()
        {
            HideTutorial();
        }

        public void OnGameStarted()
        {
            ShowTutorial();
        }

        private void ShowTutorial()
        {
            // Converts the first BallController's world position to screen pixels through the main
            // camera.
            transform.position = Camera.main.WorldToScreenPoint(Object.FindObjectOfType<BallController>().transform.position);
            anim.SetTrigger("show");
        }

        public void HideTutorial()
        {
            // Destroying the object runs OnDisable, removing both listeners, so the hint never
            // returns in this scene.
            Object.Destroy(gameObject);
        }
    }
}
