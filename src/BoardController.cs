/*
 * On the first contact of a Ball-tagged object, triggers BOARD_TOUCHED and plays the board bounce
 * sound; staying in contact triggers nothing more.
 */
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BoardController : MonoBehaviour
    {
        private void OnCollisionEnter2D(Collision2D coll)
        {
            if (coll.gameObject.CompareTag("Ball"))
            {
                EventManager.TriggerEvent(BallEvents.BOARD_TOUCHED);
                SoundsController.Instance.PlayBoardBounce();
            }
        }
    }
}
