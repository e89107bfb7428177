/*
 * Static access point for a text animation: AnimationText writes the message into this object's
 * Text and fires the "clearShoot" animator trigger.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    public class ClearShootAnimController : MonoBehaviour
    {
        public static ClearShootAnimController Instance;

        private Animator animController;

        private Text textMsg;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Components are fetched here, so AnimationText called before this Start would hit null
        /// references.
        /// </summary>
        private void Start()
        {
            animController = gameObject.GetComponent<Animator>();
            textMsg = gameObject.GetComponent<Text>();
        }

        public void AnimationText(string _text)
        {
            textMsg.text = _text;
            animController.SetTrigger("clearShoot");
        }
    }
}
