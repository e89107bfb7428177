/*
 * Swaps the sprite on this object's SpriteRenderer between damagedBasketImg and the sprite it had
 * at Awake. Awake must run before either method is called.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BasketDamaged : MonoBehaviour
    {
        private SpriteRenderer spriteRenderer;
        public Sprite damagedBasketImg;
        private Sprite normalBasketImg;

        private void Awake()
        {
            spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
            normalBasketImg = spriteRenderer.sprite;
        }
        public void DamagedBasket()
        {
            spriteRenderer.sprite = damagedBasketImg;
        }
        public void Resetbasket()
        {
            spriteRenderer.sprite = normalBasketImg;
        }
    }
}
