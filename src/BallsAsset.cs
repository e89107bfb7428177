/*
 * Ordered list of ball skins; GetBall indexes it directly, so an index outside the list throws
 * ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using UnityEngine;

namespace H.Games.Bouncy
{
    [CreateAssetMenu(fileName = "BallsAsset.asset", menuName = "Dorrania/Basket/BallsAsset", order = 1)]
    public class BallsAsset : ScriptableObject
    {
        [SerializeField] private List<BallSkinData> ballsData = default;

        public BallSkinData GetBall(int idx)
        {
            return ballsData[idx];
        }
    }
}
