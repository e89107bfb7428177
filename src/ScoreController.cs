/*
 * Handles a basket for the ball this is attached to when the Score event fires. A score counts
 * only while the ball is heading down. The shot type then sets or resets the combo, the combo
 * picks one of three effect tiers, and the combo value, with a minimum of 1, is added to the
 * points. Thresholds come from the difficulty config, and the flags and count come from
 * ComboPointsController.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class ScoreController : MonoBehaviour {

        UnityAction score;

        Rigidbody2D rb2D;

        public float escapeSpeed;

        public bool debugAlwaysCombo;

        /// <summary>
        /// Read from the config on every use, so a changed config applies to the next basket.
        /// </summary>
        private static int ComboToFire
        {
            get => PlayerSaveController.Instance.GetDifficulty.ComboCountToFire;
        }

        private void Awake()
        {
            score = new UnityAction(Score);
        }

        private void Start()
        {
            rb2D = gameObject.GetComponent<Rigidbody2D>();
            ComboPointsController.Instance.TouchStatus();
        }

        private void OnEnable()
        {
            EventManager.StartListening("Score", score);
        }

        private void OnDisable()
        {
            EventManager.StopListening("Score", score);
        }

        void Score()
        {
            // A normalized y below 0.3 means the ball is moving down or mostly sideways, so an
            // upward pass through the hoop does not score.
            if (rb2D.velocity.normalized.y < 0.3)
            {
                // Adds escapeSpeed to the downward speed, pushing the ball on through the hoop.
                rb2D.velocity = new Vector2(rb2D.velocity.x,rb2D.velocity.y - escapeSpeed);

                // The shot type is evaluated first, so the combo read below is taken after
                // AddCombo or ResetCombo has been raised for this basket.
                TextsBehaviours();

                TimePulseAnimController.Instance.PulseTimeBar();

                EventManager.TriggerEvent("ResetHighShot");
                EventManager.TriggerEvent("BasketMarkersRandom");
                EventManager.TriggerEvent("BasketHide");
                EventManager.TriggerEvent("ReverseMovement");
                EventManager.TriggerEvent("LaunchTimer");
                EventManager.TriggerEvent("Shake");
                EventManager.TriggerEvent("UiAnimGetPoint");
                EventManager.TriggerEvent("BeachWaveBounce");
                EventManager.TriggerEvent("ScoreAnim");
                EventManager.TriggerEvent("BeachScore");

                int combo = ComboPointsController.Instance.ComboStatus();

                // Tiers with the default ComboToFire of 3: combo 0, which happens after a
                // touched-only reset, plays the plain effects and stops every combo effect. Combos
                // 1 and 2 play the combo effects, adding the aura from 2. Combo 3 or more plays
                // the fire effects.
                if (combo == 0)
                {
                    EventManager.TriggerEvent("EmitBascetParticle");
                    EventManager.TriggerEvent("ResetFire");
                    EventManager.TriggerEvent("SuperComboStop");
                    EventManager.TriggerEvent("ComboStop");
                    EventManager.TriggerEvent("BeachComboStop");
                    EventManager.TriggerEvent("BeachSuperComboStop");
                    EventManager.TriggerEvent("StadiumCheerPoint");
                    EventManager.TriggerEvent("StadiumLightsSupercomboOff");
                    EventManager.TriggerEvent("StadiumLightsComboOff");
                    EventManager.TriggerEvent("StopAura");
                    EventManager.TriggerEvent("StadiumFlashPoint");
                }
                else
                {
                    if(combo >= ComboToFire)
                    {
                        EventManager.TriggerEvent("EmitDestroyBasketParticle");
                        EventManager.TriggerEvent("BasketDamaged");
                        EventManager.TriggerEvent("SuperComboStart");
                        EventManager.TriggerEvent("StadiumCheerSupercombo");
                        EventManager.TriggerEvent("BeachCheerSupercombo");
                        EventManager.TriggerEvent("BeachSuperComboStart");
                        EventManager.TriggerEvent("StopAura");
                        EventManager.TriggerEvent("PlayWave");

                        // SetFire is raised only at exactly the threshold, so the fourth and later
                        // baskets keep the fire effects without restarting fire. The flame sound
                        // plays every time.
                        if (combo == ComboToFire)
                        {
                            EventManager.TriggerEvent("SetFire");
                        }
                        SoundsController.Instance.FlameOn();
                    }
                    else
                    {
                        if (combo >= 2)
                        {
                            EventManager.TriggerEvent("StartAura");
                        }

                        EventManager.TriggerEvent("EmitBascetParticle");
                        EventManager.TriggerEvent("ComboStart");
                        EventManager.TriggerEvent("BeachComboStart");
                        EventManager.TriggerEvent("StadiumCheerCombo");
                        EventManager.TriggerEvent("BeachCheerCombo");
                        EventManager.TriggerEvent("StadiumLightsComboOn");
                        EventManager.TriggerEvent("StadiumFlashCombo");
                    }
                }


                // Points equal the combo with a floor of 1: combo 0 or 1 scores 1, and combo 4
                // scores 4.
                var scoreToAdd = combo > 0 ? combo : 1;
                PointsController.Instance.AddPoint(scoreToAdd);
                BallPointTextController.Instance.ShowText(gameObject.transform, scoreToAdd);

                EventManager.TriggerEvent("ResetTouch");

                EventManager.TriggerEvent("BasketSpawn");

                SoundsController.Instance.PlayScoreNet();

                // Applause plays on the first combo basket, and again with cheers on reaching the
                // fire threshold.
                if (combo == 1)
                {
                    SoundsController.Instance.PlayApplause();
                }

                if (combo == ComboToFire)
                {
                    SoundsController.Instance.PlayCheer();
                    SoundsController.Instance.PlayApplause();
                }
            }
        }

        /// <summary>
        /// Picks the shot label by priority. No flag set gives CLEAR SHOT; otherwise board beats
        /// high shot, which beats buzzer beater. If only the touch flag is set, the combo resets
        /// and the cheer fades instead. debugAlwaysCombo forces touched to false.
        /// </summary>
        void TextsBehaviours()
        {
            bool touched = !debugAlwaysCombo && ComboPointsController.Instance.TouchStatus();
            bool board = ComboPointsController.Instance.BoardStatus();
            bool high = ComboPointsController.Instance.HighStatus();
            bool buzzer = ComboPointsController.Instance.BuzzerStatus();
            if (!touched && !board && !buzzer && !high)
            {
                TriggerCombo("CLEAR SHOT!");
            }
            else if(board)
            {
                TriggerCombo("OFF THE BOARD!");
            }
            else if (high)
            {
                TriggerCombo("HIGH SHOT!");
            }    
            else if(buzzer)
            {
                TriggerCombo("BUZZER BEATER!");
            }
            else
            {
                EventManager.TriggerEvent("ResetCombo");
                SoundsController.Instance.StopCheer();
            }
        }

        /// <summary>
        /// Raises AddCombo before reading the count, so the message shows a combo that includes
        /// this basket.
        /// </summary>
        static void TriggerCombo(string text)
        {
            EventManager.TriggerEvent("AddCombo");
            ClearShootAnimController.Instance.AnimationText(text);
            int combo = ComboPointsController.Instance.ComboStatus();
            ComboMsgController.Instance.ShowMsg(combo, 0);
        }
    }
}
