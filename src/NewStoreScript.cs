using System;
using UnityEngine;

/// <summary>
/// The upgrade store: the tab picks the stat a cash upgrade raises for the selected gun
/// (damage, stability = health, clip size = reload seconds, lowered by an upgrade).
/// </summary>
public class NewStoreScript : MonoBehaviour
{
    enum Stat { Damage, Stability, ClipSize }

    public static event Action OnDamageEvent;
    public static event Action OnClipSizeEvent;
    public static event Action UpgradeWithCashEvent;
    public GameObject[] guns;
    public int upgradeCost = 100;
    Stat tab;

    public void OnDamage(bool flag)
    {
        tab = Stat.Damage;
        if (OnDamageEvent != null)
            OnDamageEvent();
    }

    public void OnStability(bool flag)
    {
        tab = Stat.Stability;
    }

    public void OnClipSize(bool flag)
    {
        tab = Stat.ClipSize;
        if (OnClipSizeEvent != null)
            OnClipSizeEvent();
    }

    // The upgrade button's message; without enough cash it opens the in-app panel.
    public void OnUpgradeWithCash()
    {
        int cash = Constants.getPlayerCash();
        if (cash < upgradeCost)
        {
            ShowInAppPanel(true);
            return;
        }
        Constants.setPlayerCash(cash - upgradeCost);
        int i = PreferenceManager.getSelectedGun() - 1;
        if (tab == Stat.Damage)
            PreferenceManager.setAirGunDamage(i, PreferenceManager.getAirGunDamage(i) + 2);
        else if (tab == Stat.Stability)
            PreferenceManager.setAirGunStability(i, PreferenceManager.getAirGunStability(i) + 10);
        else
            PreferenceManager.setAirGunZoom(i, Math.Max(0.5f, PreferenceManager.getAirGunZoom(i) - 0.2f));
        if (UpgradeWithCashEvent != null)
            UpgradeWithCashEvent();
        FindObjectOfType<MainMenu>().reloadCash();
    }

    // Shows only the given 1-based gun.
    public void ChangeGun(int gunId)
    {
        for (int i = 0; i < guns.Length; i++)
            guns[i].SetActive(i == gunId - 1);
    }

    // Opens or closes the menu's IAP screen as the in-app button does, so Back closes it.
    public void ShowInAppPanel(bool show)
    {
        MainMenu m = FindObjectOfType<MainMenu>();
        m.isIAPView = show;
        m.IAPScreen.MoveToPostion(show ? 0 : 1);
    }
}
