/*
 * Toggles an overlay sprite: it is shown when SetFire arrives and hidden on ResetCombo. Start
 * hides it, so each scene begins with it off.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class DrakenBackround : MonoBehaviour {

        [SerializeField]
        SpriteRenderer s;

        /// <summary>
        /// Because it listens only while enabled, a disabled background ignores fire and combo
        /// events.
        /// </summary>
        private void OnEnable()
        {
            EventManager.StartListening("SetFire", new UnityAction(Darken));

            EventManager.StartListening("ResetCombo", new UnityAction(Lighten));
        }

        private void OnDisable()
        {
            EventManager.StopListening("SetFire", new UnityAction(Darken));

            EventManager.StopListening("ResetCombo", new UnityAction(Lighten));
        }

        void Start () {

            Lighten();
        }

        void Darken()
        {
            s.enabled = true;
        }

        void Lighten()
        {
            s.enabled = false;
        }
    }
}
