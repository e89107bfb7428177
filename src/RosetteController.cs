/*
 * Shows a set of FadeInOut parts during fire mode. All parts start inactive, SetFire activates
 * them, and ResetFire asks each one to hide. The isShowed flag turns both handlers into no-ops
 * when the parts are already in the requested state, so repeated events do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class RosetteController : MonoBehaviour {

        [SerializeField]
        private List<FadeInOut> rosetteParts;

        [SerializeField]
        float hideTime;

        bool isShowed = false;

        private void OnEnable()
        {
            EventManager.StartListening("SetFire", new UnityAction(StartRosette));

            EventManager.StartListening("ResetFire", new UnityAction(StopRosette));
        }

        private void OnDisable()
        {
            EventManager.StopListening("SetFire", new UnityAction(StartRosette));

            EventManager.StopListening("ResetFire", new UnityAction(StopRosette));
        }

        void Awake()
        {
            for (int i = 0; i < rosetteParts.Count; i++)
            {
                rosetteParts[i].gameObject.SetActive(false);
            }
        }

        void StartRosette()
        {
            if (isShowed) return;

            for (int i = 0; i < rosetteParts.Count; i++)
            {
                rosetteParts[i].gameObject.SetActive(true);
            }

            isShowed = true;
        }

        System.Collections.IEnumerator TurnOffInTime()
        {
            yield return new WaitForSeconds(hideTime);
            StopRosette();
        }

        void StopRosette()
        {
            if (!isShowed) return;

            for (int i = 0; i < rosetteParts.Count; i++)
            {
                // Parts are hidden through their own Hide call rather than deactivated directly.
                // isShowed is cleared afterward, so a later SetFire activates them again.
                rosetteParts[i].Hide();
                
            }

            // Stops any coroutine running on this component, such as TurnOffInTime.
            StopAllCoroutines();

            isShowed = false;
        }
    }
}
