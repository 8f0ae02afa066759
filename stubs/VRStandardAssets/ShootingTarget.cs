// Replaces the outside shooting-gallery target (VRStandardAssets.ShootingGallery.ShootingTarget)
// with a small working stand-in written from its caller: it counts the hits it takes.
using UnityEngine;

namespace VRStandardAssets.ShootingGallery
{
    public class ShootingTarget : MonoBehaviour
    {
        public int hits;

        public void Hit(Vector3 direction) => hits++;
    }
}
