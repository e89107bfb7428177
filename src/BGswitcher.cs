/*
 * Applies the chosen background to the scene. On Start it reads the saved background id, and a
 * vanity click in the "Background" category swaps to the clicked id. An id picks an entry from the
 * backgrounds asset: its material goes on the background renderer and its frame list goes to the
 * bottom frame animation. That animation starts on "SetFire", stops on "ResetCombo" or "GameOver",
 * and pauses or resumes with the game's pause state.
 */
using H.Common;
using UnityEngine;

namespace H.Games.Bouncy
{
    public class BGswitcher : MonoBehaviour
    {
        [SerializeField]
        private BackgroundsAsset backgroundsAsset;

        [SerializeField]
        private MeshRenderer background;

        [SerializeField]
        private FrameAnimationMaterial bottom;

        private void OnEnable()
        {
            HCommon.Windows.OnVanityItemButtonClick += OnItemClicked;
            HCommon.Game.OnGamePaused += OnPause;
            EventManager.StartListening("SetFire", AnimateBg);
            EventManager.StartListening("ResetCombo", ResetBg);
            EventManager.StartListening("GameOver", ResetBg);
        }

        private void OnPause(PauseState pauseState)
        {
            if (pauseState.isGamePaused)
            {
                bottom.PauseAnimation();
            }
            else
            {
                bottom.ResumeAnimation();
            }
        }

        private void ResetBg()
        {
            bottom.StopAnimation();
        }

        private void AnimateBg()
        {
            bottom.StartAnimation();
        }

        // Используем стартап для инициализации задника
        private void Start()
        {
            var saveData = HCommon.Save.GetGameSave<BasketSaveData>();

            string bg = saveData.GetSelectedBgId;

            SetBackground(bg);
        }

        private void OnItemClicked(string cat, string id)
        {
            // Clicks from any other vanity category are ignored.
            if (cat.Equals("Background"))
            {
                SetBackground(id);
            }
        }

        private void SetBackground(string id)
        {
            // Ids are one-based numeric strings, so id "3" selects list entry 2. A non-numeric id
            // makes int.Parse throw, and "0" or an id past the list end gives an out-of-range
            // index.
            Background bg = backgroundsAsset.GetBG(int.Parse(id) - 1);

            background.sharedMaterial = bg.BackgroundMaterial;

            bottom.SetUp(bg.BottomFrames);
        }

        private void OnDisable()
        {
            HCommon.Windows.OnVanityItemButtonClick -= OnItemClicked;
            HCommon.Game.OnGamePaused -= OnPause;
            EventManager.StopListening("SetFire", AnimateBg);
            EventManager.StopListening("ResetCombo", ResetBg);
            EventManager.StopListening("GameOver", ResetBg);
        }
    }
}
