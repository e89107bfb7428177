/*
 * Counts baskets and combo length from EventManager events, logs them as analytics events, and
 * adds wallet, save and statistics values to the events built by the base controller.
 * InitAnalytics subscribes to EventManager's initialized and destroyed notifications, and the
 * string listeners are attached or removed when those fire. Each Score stores one more basket and
 * logs basket_hit. AddCombo grows the combo, and ResetCombo updates the stored maximum, logs the
 * combo and zeroes it. OnGameplayStart clears both per-game counters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using H.Common;
using H.Common.Analytics;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BouncyAnalyticsController : BaseAnalyticsController
    {
        #region Private vars

        /// <summary>
        /// Baskets scored since the last OnGameplayStart, sent as the basket_hit value.
        /// </summary>
        private int basketsInCurrentGameplay;
        /// <summary>
        /// AddCombo events counted since the last ResetCombo or gameplay start.
        /// </summary>
        private int currentCombo;

        #endregion

        #region Unity messages

        private void Awake()
        {
            CheckForOtherInstances<BouncyAnalyticsController>();
        }

        #endregion

        #region Inherited methods

        protected override void InitAnalytics()
        {
            base.InitAnalytics();
            // Listeners are tied to the manager's lifecycle, so they are attached whenever an
            // EventManager reports it is initialized.
            EventManager.OnEventManagerInitialized += OnEventManagerInitialized;
            EventManager.OnEventManagerDestroyed += OnEventManagerDestroyed;
        }

        protected override void DestroyAnalytics()
        {
            base.DestroyAnalytics();
            EventManager.OnEventManagerInitialized -= OnEventManagerInitialized;
            EventManager.OnEventManagerDestroyed -= OnEventManagerDestroyed;
        }

        private void OnEventManagerInitialized()
        {
            EventManager.StartListening("Score", Score);
            EventManager.StartListening("ResetCombo", ResetCombo);
            EventManager.StartListening("AddCombo", OnComboAdd);
        }

        private void OnEventManagerDestroyed()
        {
            EventManager.StopListening("Score", Score);
            EventManager.StopListening("ResetCombo", ResetCombo);
            EventManager.StopListening("AddCombo", OnComboAdd);
        }

        protected override void AddParameters(ref CustomEventData eventData)
        {
            var wallet = HCommon.Save.GetGameWallet();
            var save = HCommon.Save.GetGameSave<BasketSaveData>();
            var additionalData = HCommon.Save.GetGameStatisticsSaveData();

            // Chips, games played and best score come first, then the loop below appends every
            // parameter from the statistics save.
            eventData.AdditionalParameters.Add(AnalyticsConst.PARAM_CHIPS, (int)wallet.GameCurrency);
            eventData.AdditionalParameters.Add(AnalyticsConst.PARAM_GAMES, (int)save.GetGamesPlayed());
            eventData.AdditionalParameters.Add(AnalyticsConst.PARAM_BEST_SCORE, save.GetBestScore());

            foreach (var entry in additionalData.BuildParametersDictionary())
            {
                eventData.AdditionalParameters.Add(entry.Key, entry.Value);
            }
        }

        protected override void OnGameplayStart()
        {
            basketsInCurrentGameplay = 0;
            currentCombo = 0;
            var save = HCommon.Save.GetGameSave<BasketSaveData>();
            // With no save the counters are still cleared, but games played is not incremented and
            // the base handler does not run.
            if (save == null) return;
            save.AddGamesPlayed(true);
            base.OnGameplayStart();
        }

        #endregion

        #region Event logic

        private void Score()
        {
            StatisticsSaveData additionalData = HCommon.Save.GetGameStatisticsSaveData();
            
            // Without statistics data, the basket is not stored, not counted for this game and not
            // logged.
            if (additionalData == null) return;
            
            additionalData.IncrementEventParam(AnalyticsConst.PARAM_BASKETS);
            basketsInCurrentGameplay++;
            additionalData.SaveLocally();
            LogBasketHitEvent();
        }
        
        private void LogBasketHitEvent()
        {
            Dictionary<string, object> additionalParameters = new Dictionary<string, object>();

            if (GameTimer.Instance != null)
            {
                // Time to score is rounded to 2 decimals, so 3.14159 becomes 3.14, and it is left
                // out when there is no GameTimer instance.
                additionalParameters.Add(AnalyticsConst.PARAM_TIME, Math.Round(GameTimer.Instance.TimeToScore, 2));
            }
            
            additionalParameters.Add(AnalyticsConst.PARAM_VALUE, basketsInCurrentGameplay);
            
            HCommon.Analytics.LogCustomEvent(new CustomEventData("basket_hit", AnalyticsConst.VALUE_GAMEPLAY, additionalParameters,
                AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
        }

        private void ResetCombo()
        {
            // The maximum is updated before the combo is logged and zeroed, so it sees the combo
            // that just ended.
            CalcMaxCombo(currentCombo);

            string eventName = "combo";
            string category = AnalyticsConst.VALUE_GAMEPLAY;

            Dictionary<string, object> additionalParameters = new Dictionary<string, object>();
            additionalParameters.Add(AnalyticsConst.PARAM_VALUE, currentCombo);

            HCommon.Analytics.LogCustomEvent(new CustomEventData(eventName, category, additionalParameters,
                AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));

            currentCombo = 0;
        }

        /// <summary>
        /// Stores the larger of the saved maximum and combo, or combo itself when nothing is saved
        /// yet. A saved 7 with a combo of 4 keeps 7.
        /// </summary>
        private int CalcMaxCombo(int combo)
        {
            int result = combo;
            StatisticsSaveData additionalData = HCommon.Save.GetGameStatisticsSaveData();

            var oldMaxVal = additionalData.GetParamIfExist(AnalyticsConst.PARAM_MAX_COMBO);
            if (oldMaxVal != null)
            {
                result = Math.Max((int) oldMaxVal, combo);
                additionalData.AddEventParam(AnalyticsConst.PARAM_MAX_COMBO, result);
                additionalData.SaveLocally();
            }
            else
            {
                additionalData.AddEventParam(AnalyticsConst.PARAM_MAX_COMBO, result);
                additionalData.SaveLocally();
            }

            return result;
        }

        private void OnComboAdd()
        {
            currentCombo++;
        }

        #endregion
    }
}
