/*
 * String keys grouped by scene (city, stadium, beach) so every sender and receiver of a cue uses
 * the same text; there is no logic here, only constants.
 */
using H.Framework.Utils;
using H.Games.Bouncy;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Each value is matched as exact, case-sensitive text by whatever consumes it, so changing a
    /// value silently breaks any receiver still using the old text, while renaming a constant is
    /// caught by the compiler.
    /// </summary>
    public class AnimationsEvents
    {
        // Offline - City
        public const string CITY_SCORE_ANIM = "ScoreAnim";
        /// <summary>
        /// C# inlines const strings into the code that uses them, so an edited value reaches
        /// another assembly only after that assembly is rebuilt.
        /// </summary>
        public const string CITY_COMBO_START = "ComboStart";
        public const string CITY_COMBO_STOP = "ComboStop";
        public const string CITY_SUPER_COMBO_START = "SuperComboStart";
        public const string CITY_SUPER_COMBO_STOP = "SuperComboStop";
        /// <summary>
        /// SET_DAY through FIREWORKS carry no scene prefix in either name or value, unlike the
        /// combo entries around them.
        /// </summary>
        public const string SET_DAY = "SetDay";
        public const string SET_NIGHT = "SetNight";
        public const string RAIN_START = "RainStart";
        public const string RAIN_STOP = "RainStop";
        public const string LIGHTNING = "Lightning";
        public const string CITY_COMON_LIGHT = "CityComonLigh";
        public const string CITY_COMBO_LIGHT = "CityComboLight";
        public const string CITY_SUPER_LIGHT = "CitySuperLight";
        public const string CITY_NEW_BEST = "CityNewBest";
        public const string CITY_TURN_OFF_LIGHTS = "CityTurnOffLights";
        public const string FIREWORKS = "Fireworks";

        // Offline - Stadium
        public const string STADIUM_FLASH_POINT = "StadiumFlashPoint";
        public const string STADIUM_FLASH_COMBO = "StadiumFlashCombo";
        public const string STADIUM_FLASH_SUPERCOMBO = "StadiumFlashSupercombo";
        public const string STADIUM_LIGHTS_COMBO_ON = "StadiumLightsComboOn";
        public const string STADIUM_LIGHTS_COMBO_OFF = "StadiumLightsComboOff";
        public const string STADIUM_LIGHTS_SUPERCOMBO_ON = "StadiumLightsSupercomboON";
        public const string STADIUM_LIGHTS_SUPERCOMBO_OFF = "StadiumLightsSupercomboOff";
        /// <summary>
        /// The CHEER_ names drop the scene prefix that their values keep, so search by value when
        /// tracing these.
        /// </summary>
        public const string CHEER_POINT = "StadiumCheerPoint";
        public const string CHEER_COMBO = "StadiumCheerCombo";
        public const string CHEER_SUPERCOMBO = "StadiumCheerSupercombo";

        // Offline - Beach
        public const string BEACH_WAVE_BOUNCE = "BeachWaveBounce";
        public const string BEACH_SCORE = "BeachScore";
        public const string BEACH_COMBO_START = "BeachComboStart";
        public const string BEACH_COMBO_STOP = "BeachComboStop";
        public const string BEACH_SUPERCOMBO_START = "BeachSuperComboStart";
        public const string BEACH_SUPERCOMBO_STOP = "BeachSuperComboStop";
        public const string BEACH_SUN_DOWN = "BeachSunDown";
        public const string BEACH_SUN_UP = "BeachSunUp";
        public const string BEACH_CHEER_COMBO = "BeachCheerCombo";
        public const string BEACH_CHEER_SUPERCOMBO = "BeachCheerSupercombo";
    }
}
