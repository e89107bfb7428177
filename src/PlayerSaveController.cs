/*
 * Connects the game to the shared save, shop, leaderboard and config services. The best score and
 * selected vanity items live in the BasketSaveData game save, which is written back after each
 * change, while currency calls pass straight to the shop. OnBestScoreChanged reports a new best
 * with true when raised during gameplay and with false when any BasketSaveData save finishes, so
 * listeners can tell a live record from a reload.
 */
using H.Common;
using H.Framework.Config;
using H.Framework.PlayerSave;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class PlayerSaveController : MonoBehaviour
    {
        public static PlayerSaveController Instance;

        public UnityAction PlayerSaveInitialized;
        public UnityAction<long, bool> OnBestScoreChanged;

        /// <summary>
        /// Fetched from the save service on every access, so each use reads whatever save object
        /// the service currently holds.
        /// </summary>
        private BasketSaveData BasketSaveData => HCommon.Save.GetGameSave<BasketSaveData>();
        private PlayerGameWalletSave gameWalletSave => HCommon.Save.GetGameWallet();

        #region Unity Methods

        private void OnEnable()
        {
            HCommon.Windows.OnVanityItemButtonClick += SaveSelectedItem;
            EventManager.StartListening("ShowBestScore", TrySendBestScore);
        }

        private void OnDisable()
        {
            HCommon.Windows.OnVanityItemButtonClick -= SaveSelectedItem;
            EventManager.StopListening("ShowBestScore", TrySendBestScore);
        }

        private void Awake()
        {
            Instance = this;
            RetreivePlayerSaveData();
            HCommon.Save.OnSaveFinished += OnSaveUpdateEvent;
        }

        private void OnDestroy()
        {
            HCommon.Save.OnSaveFinished -= OnSaveUpdateEvent;
        }

        #endregion

        #region Save Management

        private void RetreivePlayerSaveData()
        {
            // Runs from Awake, so only handlers added before this object wakes are called.
            if (PlayerSaveInitialized != null)
            {
                PlayerSaveInitialized();
            }
        }

        private void SaveSelectedItem(string category, string id)
        {
            BasketSaveData.SaveSelectedItem(category, id);
            SavePlayerSaveData();
        }

        public int GetBestScore()
        {
            return BasketSaveData.GetBestScore();
        }

        public void TrySetBestScore(int score)
        {
            // Only a strictly higher score is stored; a score that ties the best saves nothing and
            // raises no event.
            if (score > BasketSaveData.GetBestScore())
            {
                BasketSaveData.SetBestScore(score, true);
                SavePlayerSaveData();

                OnBestScoreChanged?.Invoke(score, true);
            }
        }

        private void TrySendBestScore()
        {
            HCommon.Leaderboards.SetScoreDefault(BasketSaveData.GetBestScore());
        }

        public bool AddCurrency(int count)
        {
            return HCommon.Shop.TryAddSoftCurrency(count);
        }

        public bool RemoveCurrency(int count)
        {
            return HCommon.Shop.TryRemoveSoftCurrency(count);
        }

        private void SavePlayerSaveData()
        {
            HCommon.Save.SaveGame<BasketSaveData>(BasketSaveData, false);
        }

        private void OnSaveUpdateEvent(AbstractSaveData saveData)
        {
            // Exact type match, so a subclass of BasketSaveData is ignored here.
            if (saveData.GetType() != typeof(BasketSaveData))
            {
                return;
            }

            var basketSaveData = saveData as BasketSaveData;
            // Uses the type's implicit bool conversion as the null check after the as-cast.
            if (basketSaveData)
            {
                OnBestScoreChanged?.Invoke(basketSaveData.GetBestScore(), false);
            }
        }

        #endregion

        #region Properties GET/SET
        //GET
        public DifficultyConfig GetDifficulty
        {
            // The cast throws if the configured custom config is not a DifficultyConfig.
            get => (DifficultyConfig)HCommon.Config.GetGameConfig().CustomConfig;
        }
        #endregion
    }
}
