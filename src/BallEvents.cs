/*
 * Event keys shared across the ball, board, aura and effects controllers; a listener registered
 * with EventManager only runs when TriggerEvent is given the same text.
 */
using H.Framework.Utils;

namespace H.Games.Bouncy
{
    public class BallEvents
    {
        public const string BALL_JUMP = "BallJump";
        /// <summary>
        /// Heard together by BallController, Ball, AuraController and BallShadowController, so one
        /// trigger moves the ball and restarts its effects and shadow.
        /// </summary>
        public const string SWITCH_BALL_POSITION = "SwitchBallPosition";
        public const string SCORE = "Score";
        public const string REVERSE_MOVEMENT = "ReverseMovement";
        public const string RESTART_BALL = "RestartBall";
        public const string BALL_CHANGE_SKIN = "BallChangeSkin";
        public const string PLAY_BALL_PARTICLE = "PlayBallParticle";
        public const string SHOW_INCREMENT_TEXT = "ShowIncrementText";
        /// <summary>
        /// BallParticleController plays its particles for both this and PLAY_BALL_PARTICLE.
        /// </summary>
        public const string ENVI_TOUCHED = "EnviTouched";
        public const string RESET_TOUCH = "ResetTouch";
        public const string ADD_COMBO = "AddCombo";
        public const string RESET_COMBO = "ResetCombo";
        /// <summary>
        /// Ball switches to its inverted skin and NightGradient darkens; RESET_FIRE reverses both.
        /// </summary>
        public const string SET_FIRE = "SetFire";
        public const string RESET_FIRE = "ResetFire";
        public const string BALL_EXPLOSION = "BallExplosion";
        public const string START_AURA = "StartAura";
        public const string STOP_AURA = "StopAura";
        public const string SCALE_BALL = "ScaleBall";
        public const string RESET_BALL_POS = "ResetBallPos";
        /// <summary>
        /// Raised by BoardController when a Ball-tagged object hits the board.
        /// </summary>
        public const string BOARD_TOUCHED = "BoardTouched";
        public const string BOARD_RESET = "BoardReset";
        public const string HIGH_SHOT = "HighShot";
        public const string RESET_HIGH_SHOT = "ResetHighShot";
        public const string BUZZER = "Buzzer";
        public const string RESET_BUZZER = "ResetBuzzer";
        public const string COIN_TOUCHED = "CoinTouched";
        public const string PLAY_WAVE = "PlayWave";
    }
}
