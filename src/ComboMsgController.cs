/*
 * Shows combo messages through a static instance. ShowMsg writes "COMBO x" plus the count, then
 * fires "combo" when the anim code is 0 and "superCombo" for any other code.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    public class ComboMsgController : MonoBehaviour
    {
        public static ComboMsgController Instance;

        private int comboAmount;

        private Animator animController;

        private Text text;

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            animController = gameObject.GetComponent<Animator>();
            text = gameObject.GetComponent<Text>();
        }

        public void ShowMsg(int _comboAmount, int _anim)
        {
            // For example, ShowMsg(3, 1) shows "COMBO x3" and fires "superCombo".
            text.text = "COMBO x" + _comboAmount;
            if (_anim == 0)
            {
                animController.SetTrigger("combo");
            }
            else
            {
                animController.SetTrigger("superCombo");
            }
        }
    }
}
