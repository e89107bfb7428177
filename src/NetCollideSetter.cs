/*
 * On Start, makes the Cloth here collide with one capsule found at the scene path
 * "Game/Ball/NetCollider"; if that path is absent, GetComponent on null throws.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class NetCollideSetter : MonoBehaviour
    {
        private Cloth cloth;

        private CapsuleCollider netCollider;

        private void Start()
        {
            cloth = gameObject.GetComponent<Cloth>();
            CapsuleCollider[] capsuleColliders = new CapsuleCollider[1]
            {
                GameObject.Find("Game/Ball/NetCollider").GetComponent<CapsuleCollider>()
            };
            cloth.capsuleColliders = capsuleColliders;
        }
    }
}
