/*
 * Darkens the gradient of this object's material on SET_FIRE and brightens it on RESET_FIRE,
 * tweening two colour properties over 1 second; isNight makes the calls alternate so each halving
 * is matched by one doubling.
 */
using DG.Tweening;
using H.Framework.Utils;
using H.Games.Bouncy;
using UnityEngine;

namespace H.Games.Bouncy
{
    public class NightGradient : MonoBehaviour
    {
        private Material gradient;
        private bool isNight;

        private void OnEnable()
        {
            EventManager.StartListening(BallEvents.SET_FIRE, SetNight);
            EventManager.StartListening(BallEvents.RESET_FIRE, SetDay);
        }

        private void OnDisable()
        {
            EventManager.StopListening(BallEvents.SET_FIRE, SetNight);
            EventManager.StopListening(BallEvents.RESET_FIRE, SetDay);
        }

        private void Start()
        {
            MeshRenderer rend = GetComponent<MeshRenderer>();
            // Copying the shared material means the tweens change only this renderer, not others
            // sharing the asset.
            rend.sharedMaterial = new Material(rend.sharedMaterial);
            gradient = rend.sharedMaterial;
        }

        private void SetNight()
        {
            if (isNight) return;
            // Colour division scales alpha too: (0.8, 0.6, 0.4, 1) becomes (0.4, 0.3, 0.2, 0.5),
            // and SetDay doubles it back.
            gradient.DOColor(gradient.GetColor("_Color1") / 2, "_Color1", 1);
            gradient.DOColor(gradient.GetColor("_Color2") / 2, "_Color2", 1);
            isNight = true;
        }

        private void SetDay()
        {
            if (!isNight) return;
            gradient.DOColor(gradient.GetColor("_Color1") * 2, "_Color1", 1);
            gradient.DOColor(gradient.GetColor("_Color2") * 2, "_Color2", 1);
            isNight = false;
        }
    }
}
