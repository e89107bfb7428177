/*
 * Fires the "point" animator trigger on this object each time "UiAnimGetPoint" is raised,
 * listening only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class GetPointAnimController : MonoBehaviour
    {
        /// <summary>
        /// Cached in Awake so the same delegate instance is both added and removed.
        /// </summary>
        private UnityAction getPointShot;

        private Animator animController;

        private void Awake()
        {
            getPointShot = GetPointShot;
        }

        private void OnEnable()
        {
            EventManager.StartListening("UiAnimGetPoint", getPointShot);
        }

        private void OnDisable()
        {
            EventManager.StopListening("UiAnimGetPoint", getPointShot);
        }

        private void Start()
        {
            // The animator is only set here, after OnEnable has already registered the listener.
            animController = gameObject.GetComponent<Animator>();
        }

        private void GetPointShot()
        {
            animController.SetTrigger("point");
        }
    }
}
