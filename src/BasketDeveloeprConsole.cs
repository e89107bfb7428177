/*
 * Each time it is enabled, adds developer buttons to HCommon.Development: one forces combos, one
 * triggers SetFire, one sets the GameTimer's cheat flag and one reloads the startup scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using H.Common;
using UnityEngine.SceneManagement;

namespace H.Games.Bouncy
{
    public class BasketDeveloeprConsole : MonoBehaviour
    {
        void OnEnable()
        {
            HCommon.Development.AddDevelopmentButton("ALWAYS COMBO", AlwaysCombo);
            HCommon.Development.AddDevelopmentButton("Set Fire", () => EventManager.TriggerEvent("SetFire"));
            HCommon.Development.AddDevelopmentButton("Turn off timer", () => FindObjectOfType<GameTimer>().cheatTimeToScore = true);
            HCommon.Development.AddDevelopmentButton("Restart Level", HCommon.Scenes.LoadStartupScene);
        }

        private static void AlwaysCombo()
        {
            var scoreController = FindObjectOfType<ScoreController>();
            scoreController.debugAlwaysCombo = true;
            // Also sets the font size of the Text on the ClearShootAnimController instance to 70.
            ClearShootAnimController.Instance.GetComponent<Text>().fontSize = 70;
        }
    }
}
