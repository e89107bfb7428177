/*
 * Event keys for the timer, game flow, coins, UI animations and scaling, matched by EventManager
 * as exact text.
 */
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class GameEvents
    {
        public const string LAUNCH_TIMER = "LaunchTimer";
        public const string STOP_TIMER = "StopTimer";
        public const string SHAKE = "Shake";
        public const string GAME_OVER = "GameOver";
        public const string ADD_CURRENT_COIN = "AddCurrentCoin";
        /// <summary>
        /// The key is the value, so listeners for this constant are registered under
        /// UpdateCoinAmount.
        /// </summary>
        public const string SUBTRACT_COIN_AMOUNT = "UpdateCoinAmount";
        public const string UI_ANIM_GET_POINT = "UiAnimGetPoint";
        public const string UI_ANIM_TIME_PULSE = "UiAnimTimePulse";
        public const string UI_ANIM_CLEAR = "UiAnimClear";
        public const string SCALE_GAME_OBJECTS = "ScaleGameObjects";
        public const string SHOW_BEST_SCORE = "ShowBestScore";
        public const string RESET_TIMER = "ResetTimer";
        public const string GAME_STARTED = "GameStarted";
    }
}
