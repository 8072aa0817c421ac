/*
 * Sends the selected gun's saved upgrade stats to the server.
 */
using System;
using UnityEngine;

public class ItemUpgradePanel : MonoBehaviour
{
    // Sends the selected gun's stats; onDone runs on any answer.
    public void SendItemsUpgradeRequest(Action onDone)
    {
        // Selected guns count from 1 and stats are stored by 0-based index, so gun 1 reads index
        // 0.
        int gun = PreferenceManager.getSelectedGun();
        ServerCallHandler.SyncItemUpgrades(this, gun, PreferenceManager.getAirGunStability(gun - 1),
            PreferenceManager.getAirGunZoom(gun - 1), PreferenceManager.getAirGunDamage(gun - 1), (code, msg) =>
            {
                if (code != ServerConstants.ResponceStatusCodes.Success)
                    Debug.LogError("Item upgrade sync failed: " + msg);
                onDone();
            });
    }
}
