/*
 * Detects a score from the order in which the ball passes child triggers. The highest trigger only
 * records its pass, and a lower trigger entered within 2 seconds of it raises "Score" and resets
 * the first two triggers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace H.Games.Bouncy
{
    public class ScoreTriggerController : MonoBehaviour
    {
        private List<ScoreTrigger> triggers;

        private float maxTriggerTime = 2f;

        private void Start()
        {
            // Sorted by collider offset y, highest first: offsets 0.5 and -0.5 give indices 0 and
            // 1.
            triggers = GetComponentsInChildren<ScoreTrigger>().OrderByDescending((ScoreTrigger x) => x.Collider.offset.y).ToList();
            for (int i = 0; i < triggers.Count; i++)
            {
                ScoreTrigger trigger = triggers[i];
                // Each lambda captures its own per-iteration copy of the trigger.
                trigger.OnTriggerEnter += delegate
                {
                    OnTrigger(trigger);
                };
                trigger.index = i;
            }
        }

        private void OnTrigger(ScoreTrigger t, bool isDelayed = true)
        {
            if (t.index == 0)
            {
                t.Pass();
            }
            else if (triggers[0].IsTriggered && Time.time - triggers[0].TriggeredTime < maxTriggerTime)
            {
                EventManager.TriggerEvent("Score");
                triggers[0].Reset();
                triggers[1].Reset();
            }
            else if (isDelayed)
            {
                // Retried once at frame end, so a top trigger handled later in the same frame
                // still counts; the retry passes false and cannot repeat.
                StartCoroutine(PassTriggerTillFrameEnd(t));
            }
        }

        private IEnumerator PassTriggerTillFrameEnd(ScoreTrigger t)
        {
            yield return new WaitForEndOfFrame();
            OnTrigger(t, isDelayed: false);
        }
    }
}
