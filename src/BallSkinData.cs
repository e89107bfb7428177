/*
 * One ball skin's sprites and particle prefabs, filled in the inspector and exposed read-only.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    [System.Serializable]
    public class BallSkinData
    {
        /// <summary>
        /// Ball shows ballSkin normally and invertedBallSkin while on fire; glow is shown with the
        /// fire particles, and shadow goes to BallShadowController.
        /// </summary>
        [SerializeField] private Sprite ballSkin = default;
        [SerializeField] private Sprite invertedBallSkin = default;
        [SerializeField] private Sprite glow = default;
        [SerializeField] private Sprite shadow = default;

        /// <summary>
        /// Prefabs, not live objects: Ball.SetUp instantiates particles,
        /// BallParticleController.SetUp instantiates jumpParticles, and BallController.Deactivate
        /// instantiates destroyParticles.
        /// </summary>
        [SerializeField] private ParticleSystem particles = default;
        [SerializeField] private ParticleSystem jumpParticles = default;
        [SerializeField] private ParticleSystem destroyParticles = default;
        
        public Sprite BallSkin
        {
            get { return ballSkin; }
        }

        public Sprite InvertedBallSkin
        {
            get { return invertedBallSkin; }
        }

        public Sprite Glow
        {
            get { return glow; }
        }

        public Sprite Shadow
        {
            get { return shadow; }
        }

        public ParticleSystem Particles
        {
            get { return particles; }
        }

        public ParticleSystem JumpParticles
        {
            get { return jumpParticles; }
        }

        public ParticleSystem DestroyParticles
        {
            get { return destroyParticles; }
        }
    }
}
