using System;
using UnityEngine;

public class NewStoreScript : MonoBehaviour
{
    public static event Action OnDamageEvent;
    public static event Action OnClipSizeEvent;
    public static event Action UpgradeWithCashEvent;
    public void OnDamage(bool flag) { }
    public void OnStability(bool flag) { }
    public void ChangeGun(int gunId) { }
    public void ShowInAppPanel(bool show) { }
}
