/*
 * Crosshair that reports its inspector-set ECrosshairType as an int along with the enum's Type, so
 * base code can interpret the value generically.
 */
using System;

using UnityEngine;
using ZombieKiller;

namespace ZombieKiller {
    public class CCrosshair : SolvoTix.CCrosshairBase {

        [SerializeField]
        private ECrosshairType type;

        public override int GetCrosshairType() {
            return (int)this.type;
        }

        public override Type GetCrosshairEnumType() {
            return typeof(ECrosshairType);
        }
    }
}
