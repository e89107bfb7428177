/*
 * Holds a static scale offset, starting at 0, that each ScaleGameObjects event replaces with a
 * random value between -0.025 and 0.025. Because it is static, every instance shares it and it
 * outlives this component.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class ScaleController : MonoBehaviour {

        UnityAction scaleGameObjects;

        [HideInInspector]
        public static float scaleMultiplier = 0;

        private void Awake()
        {
            scaleGameObjects = new UnityAction(ScaleGameObjects);
        }

        private void OnEnable()
        {
            EventManager.StartListening("ScaleGameObjects", scaleGameObjects);
        }

        private void OnDisable()
        {
            EventManager.StopListening("ScaleGameObjects", scaleGameObjects);
        }

        void ScaleGameObjects()
        {
            scaleMultiplier = Random.Range(-0.025f, 0.025f);
        }
    }
}
