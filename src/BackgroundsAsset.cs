/*
 * Editor-created asset holding the background list; GetBG returns the entry at a zero-based index
 * and throws when the index is outside the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace H.Games.Bouncy
{
    [CreateAssetMenu(fileName = "Backgrounds.asset", menuName = "Dorrania/Basket/Backgrounds", order = 1)]
    public class BackgroundsAsset : ScriptableObject
    {
        [SerializeField]
        private List<Background> backgrounds;

        public Background GetBG(int idx)
        {
            return backgrounds[idx];
        }
    }
}
