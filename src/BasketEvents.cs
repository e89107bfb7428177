/*
 * Event keys for basket spawning, damage, particles and reset; BASKET_SPAWN and
 * BASKET_RESET_PARAMETERS are heard by BasketSpawnerController, and listeners match the value
 * text, not the constant name.
 */
using H.Framework.Utils;

namespace H.Games.Bouncy
{
    public class BasketEvents
    {
        public const string BASKET_SPAWN = "BasketSpawn";
        public const string BASKET_HIDE = "BasketHide";
        public const string BASKET_DAMAGED = "BasketDamaged";
        public const string BASKET_DESTROY = "BasketDestroy";
        public const string EMIT_BASKET_PARTICLE = "EmitBascetParticle";
        public const string EMIT_DESTROY_BASKET_PARTICLE = "EmitDestroyBasketParticle";
        public const string BASKET_RESET_PARAMETERS = "BasketResetParameters";
        public const string BASKET_MARKERS_RANDOM = "BasketMarkersRandom";
    }
}
