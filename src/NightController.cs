/*
 * Switches between day and night on SetDay and SetNight events by tweening building material
 * colours and the main camera background over one second. Night halves each building colour and
 * fires StreetLampOn five seconds later. Day sets the buildings to white, fires StreetLampOff and
 * cancels the pending lamp coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using DG.Tweening;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

namespace H.Games.Bouncy
{

    public class NightController : MonoBehaviour
    {
        private UnityAction setDay;
        private UnityAction setNight;

        public Transform bg;
        public SpriteRenderer buildingsFront;
        public SpriteRenderer buildingsBack;

        public SpriteRenderer court;

        public SpriteRenderer[] clouds;

        public float nightSpeed;

        public MeshRenderer[] buildings;

        public Color dayColor;
        public Color nightColor;

        void Awake()
        {
            setDay = new UnityAction(SetDay);
            setNight = new UnityAction(SetNight);
        }

        void OnEnable()
        {
            EventManager.StartListening("SetDay", setDay);
            EventManager.StartListening("SetNight", setNight);
        }

        void OnDisable()
        {
            EventManager.StopListening("SetDay", setDay);
            EventManager.StopListening("SetNight", setNight);
        }

        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < buildings.Length; i++)
            {
                // Giving each renderer its own copy keeps the colour tweens off the material asset
                // itself.
                Material m = new Material(buildings[i].sharedMaterial);
                buildings[i].sharedMaterial = m;
            }

            Camera.main.backgroundColor = dayColor;
        }

        void SetNight()
        {
            nightSpeed = 3;
            for (int i = 0; i < buildings.Length; i++)
            {
                // Halves the current colour on every call, alpha included. White (1,1,1,1) becomes
                // (0.5,0.5,0.5,0.5), and a second SetNight darkens it further.
                buildings[i].sharedMaterial.DOColor(buildings[i].sharedMaterial.GetColor("_Color")/2, "_Color", 1f);
            }

            Camera.main.DOColor(nightColor, 1f);
            StartCoroutine("LightsOn");
        }

        void SetDay()
        {
            nightSpeed = 20;
            EventManager.TriggerEvent("StreetLampOff");
            for (int i = 0; i < buildings.Length; i++)
            {
                buildings[i].sharedMaterial.DOColor(Color.white, "_Color", 1f);
            }

            Camera.main.DOColor(dayColor, 1f);
            // Stops LightsOn, so switching back to day within 5 seconds means StreetLampOn never
            // fires.
            StopAllCoroutines();
        }

        IEnumerator LightsOn()
        {
            yield return new WaitForSeconds(5);
            EventManager.TriggerEvent("StreetLampOn");
        }
    }
}
