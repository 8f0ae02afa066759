// Replaces the outside progress-bar package's ammo bar (YAProgressBar.ProgressbarAmmo) with a small
// working stand-in written from its caller: an ammo count that each shot lowers, never below zero.
using UnityEngine;

namespace YAProgressBar
{
    public class ProgressbarAmmo : MonoBehaviour
    {
        public int AmmoCount = 10;

        public void DecreaseAmmo()
        {
            if (AmmoCount > 0) AmmoCount--;
        }
    }
}
