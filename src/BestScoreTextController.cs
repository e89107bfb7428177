/*
 * Shows the best score as text. On Start it shows the value from the player save controller, then
 * refreshes whenever that controller reports a new best, and it unsubscribes on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    public class BestScoreTextController : MonoBehaviour
    {
        public Text bestScoreAmout;

        PlayerSaveController PlayerSaveController => PlayerSaveController.Instance;

        void Start()
        {
            ShowBestScore(PlayerSaveController.GetBestScore(), false);

            PlayerSaveController.OnBestScoreChanged += ShowBestScore;
        }

        private void OnDestroy()
        {
            PlayerSaveController.OnBestScoreChanged -= ShowBestScore;
        }

        /// <summary>
        /// The second flag is ignored, so every change is shown the same way.
        /// </summary>
        private void ShowBestScore(long newScore, bool changedDuringGameplay)
        {
            bestScoreAmout.text = newScore.ToString();
        }
    }
}
