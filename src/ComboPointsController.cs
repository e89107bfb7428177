/*
 * Holds the shot-state flags and combo count that the scoring code reads back when a ball goes in.
 * Each piece of state is set or cleared only by a named EventManager event, in pairs such as
 * EnviTouched and ResetTouch. The status getters just return the current values. Awake builds the
 * delegates before OnEnable registers them, and OnDisable removes the same delegate instances, so
 * listening stops whenever the component is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class ComboPointsController : MonoBehaviour {

        public static ComboPointsController Instance;

        /// <summary>
        /// Each handler is cached in a field so that the delegate passed to StopListening is the
        /// very instance that StartListening registered.
        /// </summary>
        UnityAction touchEnvi;

        UnityAction resetTouch;

        UnityAction addCombo;

        UnityAction resetCombo;

        UnityAction boardTouched;

        UnityAction resetBoard;

        UnityAction highShot;

        UnityAction resetHighShot;

        UnityAction buzzerStatus;

        UnityAction resetBuzzerStatus;

        /// <summary>
        /// Set by EnviTouched and cleared by ResetTouch, which both the jump input and a scored
        /// basket raise.
        /// </summary>
        bool touched;

        bool board;

        bool high;

        bool buzzer;

        /// <summary>
        /// Counts consecutive combo shots. It rises by one per AddCombo event with no upper bound,
        /// and only ResetCombo returns it to zero.
        /// </summary>
        [HideInInspector]
        public int comboCounter;

        /// <summary>
        /// Instance is overwritten by each Awake, so if a scene holds several copies, other scripts
        /// read the last one to wake.
        /// </summary>
        private void Awake()
        {
            Instance = this;

            touchEnvi = new UnityAction(EnviTouched);

            resetTouch = new UnityAction(ResetTouch);

            addCombo = new UnityAction(AddComboPoint);

            resetCombo = new UnityAction(ResetComboPoint);

            boardTouched = new UnityAction(BoardTouched);

            resetBoard = new UnityAction(ResetBoard);

            highShot = new UnityAction(HighShot);

            resetHighShot = new UnityAction(ResetHighShot);

            buzzerStatus = new UnityAction(Buzzer);

            resetBuzzerStatus = new UnityAction(ResetBuzzer);
        }

        private void OnEnable()
        {
            EventManager.StartListening("EnviTouched", touchEnvi);

            EventManager.StartListening("ResetTouch", resetTouch);

            EventManager.StartListening("AddCombo", addCombo);

            EventManager.StartListening("ResetCombo", resetCombo);

            EventManager.StartListening("BoardTouched", boardTouched);
            
            // The board flag is cleared by the BoardReset event, which is the name InputController
            // raises, not by an event called ResetBoard.
            EventManager.StartListening("BoardReset", resetBoard);

            EventManager.StartListening("HighShot", highShot);

            EventManager.StartListening("ResetHighShot", resetHighShot);

            EventManager.StartListening("Buzzer", buzzerStatus);

            EventManager.StartListening("ResetBuzzer", resetBuzzerStatus);
        }

        private void OnDisable()
        {
            EventManager.StopListening("EnviTouched", touchEnvi);

            EventManager.StopListening("ResetTouch", resetTouch);

            EventManager.StopListening("AddCombo", addCombo);

            EventManager.StopListening("ResetCombo", resetCombo);

            EventManager.StopListening("BoardTouched", boardTouched);

            EventManager.StopListening("BoardReset", resetBoard);

            EventManager.StopListening("HighShot", highShot);

            EventManager.StopListening("ResetHighShot", resetHighShot);

            EventManager.StopListening("Buzzer", buzzerStatus);

            EventManager.StopListening("ResetBuzzer", resetBuzzerStatus);
        }

        void EnviTouched()
        {
            touched = true;
        }

        void ResetTouch()
        {
            touched = false;
        }

        void AddComboPoint()
        {
            comboCounter++;
        }

        void ResetComboPoint()
        {
            comboCounter = 0;
        }

        void BoardTouched()
        {
            board = true;
        }

        void ResetBoard()
        {
            board = false;
        }

        void HighShot()
        {
            high = true;
        }

        void ResetHighShot()
        {
            high = false;
        }

        void Buzzer()
        {
            buzzer = true;
        }

        void ResetBuzzer()
        {
            buzzer = false;
        }

        public bool TouchStatus()
        {
            return touched;
        }

        public int ComboStatus()
        {
            return comboCounter;
        }

        public bool BoardStatus()
        {
            return board;
        }

        public bool HighStatus()
        {
            return high;
        }

        public bool BuzzerStatus()
        {
            return buzzer;
        }
    }
}
