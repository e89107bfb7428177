/*
 * Every frame, compares the object's height to startPosition, which stays at the origin. It raises
 * HighShot while the object is more than 5 units up and ResetHighShot while the touch flag is set,
 * so both can be raised in one frame.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class HighShotController : MonoBehaviour {

        float distance;

        bool touched;

        Vector3 startPosition = Vector3.zero;

        private void Update()
        {
            CheckHigh();
        }

        void CheckHigh()
        {
            distance = gameObject.transform.position.y - startPosition.y;

            touched = ComboPointsController.Instance.TouchStatus();

            if(distance > 5)
            { 
                EventManager.TriggerEvent("HighShot");
            }
            if(touched)
            {
                EventManager.TriggerEvent("ResetHighShot");
            }
        }
    }
}
