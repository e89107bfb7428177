/*
 * Serializable pairing of a background material with the ordered list of materials used as frames
 * for the bottom animation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace H.Games.Bouncy
{
    [System.Serializable]
    public class Background
    {
        [SerializeField]
        private Material backgroundMaterial;

        [SerializeField]
        private List<Material> bottomFrames;

        public List<Material> BottomFrames => bottomFrames;

        public Material BackgroundMaterial => backgroundMaterial;
    }
}
