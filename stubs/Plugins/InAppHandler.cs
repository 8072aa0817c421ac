// Stand-in for the billing service: every purchase and restore answers unpaid (a test may set Paid).
using System;
using UnityEngine;

public static class InAppHandler
{
    public static event Action<bool> AdStatusRecieved;
    public static event Action<int> CashPurchased;
    public static bool Paid;

    public static void Purchase_AdRemoval() => Answer("ad removal purchase");
    public static void RestorePurchases() => Answer("restore");

    static void Answer(string what)
    {
        Debug.Log("Billing: " + what + (Paid ? " paid" : " not paid (no store here)"));
        AdStatusRecieved?.Invoke(Paid);
    }
}
