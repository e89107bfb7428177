// Replaces the maker's H.Common framework (not its code): the analytics controller base and event data.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace H.Common.Analytics
{
    [Flags]
    public enum AnalyticsTarget
    {
        HBI = 1,
        Firebase = 2,
        AppsFlyer = 4
    }

    public static class AnalyticsConst
    {
        public const string PARAM_CHIPS = "chips";
        public const string PARAM_GAMES = "games";
        public const string PARAM_BEST_SCORE = "best_score";
        public const string PARAM_BASKETS = "baskets";
        public const string PARAM_MAX_COMBO = "max_combo";
        public const string PARAM_TIME = "time";
        public const string PARAM_VALUE = "value";
        public const string VALUE_GAMEPLAY = "gameplay";
    }

    public class CustomEventData
    {
        public CustomEventData(string name, string category, Dictionary<string, object> additionalParameters, AnalyticsTarget target)
        {
            Name = name;
            Category = category;
            AdditionalParameters = additionalParameters;
            Target = target;
        }

        public string Name { get; }

        public string Category { get; }

        public Dictionary<string, object> AdditionalParameters { get; }

        public AnalyticsTarget Target { get; }
    }

    public abstract class BaseAnalyticsController : MonoBehaviour
    {
        private static BaseAnalyticsController instance;

        // The first instance is kept across scene loads; a later one destroys itself.
        protected void CheckForOtherInstances<T>() where T : BaseAnalyticsController
        {
            if (instance is T && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
            InitAnalytics();
        }

        protected virtual void InitAnalytics()
        {
            HCommon.Analytics.controller = this;
            HCommon.Game.OnGameplayStart += OnGameplayStart;
        }

        protected virtual void DestroyAnalytics()
        {
            HCommon.Game.OnGameplayStart -= OnGameplayStart;
        }

        protected virtual void AddParameters(ref CustomEventData eventData)
        {
        }

        protected virtual void OnGameplayStart()
        {
            HCommon.Analytics.LogCustomEvent(new CustomEventData("gameplay_start", AnalyticsConst.VALUE_GAMEPLAY,
                new Dictionary<string, object>(), AnalyticsTarget.HBI));
        }

        internal void AddParametersTo(ref CustomEventData eventData) => AddParameters(ref eventData);

        private void OnDestroy()
        {
            if (instance != this) return;
            DestroyAnalytics();
            instance = null;
        }
    }
}
