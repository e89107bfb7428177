/*
 * Applies the chosen ball skin: on enable it loads the saved selection, and a vanity click in
 * category Ball applies the clicked id. Each change pushes one BallSkinData into the ball, shadow
 * and jump particles and keeps it for GetCurrentBallData, which BallController reads for destroy
 * particles.
 */
using H.Games.Bouncy;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;
using H.Common;

namespace H.Games.Bouncy
{
    public class BallSkinController : Singleton<BallSkinController>
    {
        [SerializeField] private Ball currentBall = default;
        [SerializeField] private BallShadowController shadow = default;
        [SerializeField] private BallParticleController jumpParticles = default;
        [SerializeField] private BallsAsset balls = default;

        private BallSkinData currentBallData = default;

        private void OnEnable()
        {
            HCommon.Windows.OnVanityItemButtonClick += OnBallClicked;
            ChangeBallSkin(HCommon.Save.GetGameSave<BasketSaveData>().GetSelectedBallId);
        }

        private void OnDisable()
        {
            HCommon.Windows.OnVanityItemButtonClick -= OnBallClicked;
        }

        private void OnBallClicked(string cat, string id)
        {
            if (cat.Equals("Ball"))
            {
                // int.Parse throws a FormatException if the id is not a number.
                ChangeBallSkin(int.Parse(id));
            }
        }

        private void ChangeBallSkin(int id)
        {
            // Ids are 1-based: id 1 reads list index 0.
            BallSkinData data = balls.GetBall(id - 1);
            
            currentBall.SetUp(data);
            shadow.SetUp(data.Shadow);
            jumpParticles.SetUp(data.JumpParticles);

            currentBallData = data;
        }

        public BallSkinData GetCurrentBallData()
        {
            return currentBallData;
        }
    }
}
