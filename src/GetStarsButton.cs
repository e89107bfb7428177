/*
 * Makes each click of the required Button on this object open the in-game shop through HCommon.
 */
using H.Common;
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    [RequireComponent(typeof(Button))]
    public class GetStarsButton : MonoBehaviour
    {
        void Start()
        {
            var b = GetComponent<Button>();
            b.onClick.AddListener(OpenShopWindow);
        }

        private void OpenShopWindow()
        {
            HCommon.Windows.OpenInGameShop();
        }
    }
}
