using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Static string-keyed event hub over the one EventManager in the scene. An event name with no
    /// listeners is simply never heard.
    /// </summary>
    public class EventManager : MonoBehaviour
    {
        public static UnityAction OnEventManagerInitialized;
        public static UnityAction OnEventManagerDestroyed;

        private Dictionary<string, UnityEvent> eventDictionary;

        private static EventManager eventManager;

        public static EventManager instance
        {
            get
            {
                // Unity's null check also treats a destroyed manager as missing, so the scene is
                // searched again.
                if (!eventManager)
                {
                    eventManager = Object.FindObjectOfType(typeof(EventManager)) as EventManager;
                    if (!eventManager)
                    {
                        // With no manager in the scene, instance returns null. StartListening then
                        // does nothing, while TriggerEvent dereferences it.
                        Debug.Log("Something goes wrong. Maybe you forgot about attaching script to the object?");
                    }
                    else
                    {
                        eventManager.Init();
                    }
                }

                return eventManager;
            }
        }

        private void Init()
        {
            // Keeps the existing dictionary if Init runs again on the same object, so registered
            // listeners are not lost.
            if (eventDictionary == null)
            {
                eventDictionary = new Dictionary<string, UnityEvent>();
            }

            // Raised every time a manager is found and initialised, not only once.
            OnEventManagerInitialized?.Invoke();
        }

        private void OnDestroy()
        {
            OnEventManagerDestroyed?.Invoke();
        }

        /// <summary>
        /// Starts new listener for specified event. If event doesn't exist yet then
        /// allocates memory for new UnityEvent.
        ///
        /// When specified event is invoked then all listeners will be informed.
        /// </summary>
        /// <param name="eventName">name of listened event</param>
        /// <param name="listener">action to be invoked</param>
        public static void StartListening(string eventName, UnityAction listener)
        {
            UnityEvent value = null;
            if (instance == null)
            {
                return;
            }

            // Adding the same listener twice registers it twice, and it is then invoked twice per
            // trigger.
            if (instance.eventDictionary.TryGetValue(eventName, out value))
            {
                value.AddListener(listener);
                return;
            }

            value = new UnityEvent();
            value.AddListener(listener);
            instance.eventDictionary.Add(eventName, value);
        }

        /// <summary>
        /// Remove specified listener from action to be invoked.
        /// </summary>
        /// <param name="eventName">name of listened event</param>
        /// <param name="listener">action to be removed</param>
        public static void StopListening(string eventName, UnityAction listener)
        {
            // Checks the cached field, so unsubscribing during teardown never starts a new scene
            // search.
            if (eventManager == null)
            {
                return;
            }

            UnityEvent value = null;
            if (instance.eventDictionary.TryGetValue(eventName, out value))
            {
                value.RemoveListener(listener);
            }
        }

        /// <summary>
        /// Informs all listeners about event if exists any observation.
        /// </summary>
        /// <param name="eventName">name of listened event</param>
        public static void TriggerEvent(string eventName)
        {
            UnityEvent value = null;
            // An event name with no registered listeners is ignored.
            if (instance.eventDictionary.TryGetValue(eventName, out value))
            {
                value.Invoke();
            }
        }
    }
}
