/*
 * Event keys for street lamps switching on and off and for the high-score text.
 */
using H.Framework.Utils;

namespace H.Games.Bouncy
{
    public class CityEvents
    {
        public const string STREET_LAMP_ON = "StreetLampOn";
        public const string STREET_LAMP_OFF = "StreetLampOff";
        public const string HIGHSCORE_TEXT = "HighscoreText";
    }
}
