/*
 * Shows the shop's soft-currency balance in the Text on this object. It fills the text once on
 * Awake, rewrites it on every balance update, and stops listening when the object is destroyed.
 */
using H.Common;
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    public class CoinAmountController : MonoBehaviour
    {
        Text currentCoinText;

        private void Awake()
        {
            currentCoinText = GetComponent<Text>();
            HCommon.Shop.OnSoftCurrencyUpdate += UpdateCurrency;
            UpdateCurrency(HCommon.Shop.GetSoftCurrency());
        }

        private void UpdateCurrency(long newCurrencyValue)
        {
            currentCoinText.text = newCurrencyValue.ToString();
        }

        private void OnDestroy()
        {
            HCommon.Shop.OnSoftCurrencyUpdate -= UpdateCurrency;
        }
    }
}
