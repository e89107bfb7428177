/*
 * Tuning asset for the basket game, created from the asset menu and fetched through
 * PlayerSaveController.GetDifficulty, which casts the game config's custom section to this type.
 * Its fields keep their inspector defaults and are exposed only through read-only properties.
 */
using UnityEngine;
using H.Framework.Config;

namespace H.Games.Bouncy
{
    [CreateAssetMenu(fileName = "BasketDifficultyConfig.asset", menuName = "Dorrania/Basket/DifficultyConfig")]
    public class DifficultyConfig : AbstractConfig
    {
        [SerializeField] private float starsSpawnTime = 5;
        /// <summary>
        /// With the default of 3, the third consecutive combo basket starts fire mode.
        /// </summary>
        [SerializeField] private int comboCountToFire = 3;

        [SerializeField] private float minDelayToScore = 1.75f;
        [SerializeField] private float maxDelayToScore = 6f;

        [SerializeField] private float extraMinDelayByRatio = 0.5f;
        [SerializeField] private float changeDelayFactor = 0.05f;

        public float StarsSpawnTime => starsSpawnTime;

        public int ComboCountToFire => comboCountToFire;

        public float MinDelayToScore => minDelayToScore;

        public float MaxDelayToScore => maxDelayToScore;

        public float ExtraMinDelayByRatio => extraMinDelayByRatio;

        public float ChangeDelayFactor => changeDelayFactor;
    }
}
