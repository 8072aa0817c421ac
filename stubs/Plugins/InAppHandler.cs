// Stand-in for the billing service: every purchase and restore answers unpaid.
using System;

public static class InAppHandler
{
    public static event Action<bool> AdStatusRecieved;
    public static event Action<int> CashPurchased;
    public static void Purchase_AdRemoval() => throw null;
    public static void RestorePurchases() => throw null;
}
