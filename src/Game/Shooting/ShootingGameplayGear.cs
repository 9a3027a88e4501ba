/*
 * Wraps a GameplayGear and exposes its five generic stats under bow, scope and arrow names. Each
 * property reads the stored gear on every access.
 */
using UnityEngine;

namespace Game.Shooting
{
    public class ShootingGameplayGear
    {
        private GameplayGear gear;
        public float bowShootPower { get { return gear.stat1; } }
        public float bowReloadTime { get { return gear.stat2; } }
        public float scopeZoomFoV { get { return gear.stat3; } }
        public float scopeZoomInSpeed { get { return gear.stat4; } }
        public float arrowWindResistance { get { return gear.stat5; } }
        public ShootingGameplayGear(GameplayGear gear)
        {
            this.gear = gear;
            Debug.LogWarning("HEY HEY Stats: " + gear.ToString());
            // The constructor also logs the names of the current rod, reel and third gear item
            // taken from GearManager.
            Debug.LogWarning("Rod: " + GearManager.Get.CurrentRod.GetModel().name + " Reel: " + GearManager.Get.CurrentReel.GetModel().name + "Gear3: " + GearManager.Get.CurrentGear3.GetModel().name);
        }
    }
}
