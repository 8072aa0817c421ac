using UnityEngine;

/// <summary>
/// On the IAP screen: receives onGetCoins/onGetCash and shows the matching page.
/// </summary>
public class IAPScreenHandler : MonoBehaviour
{
    public GameObject coinsPage, cashPage;

    void onGetCoins()
    {
        coinsPage.SetActive(true);
        cashPage.SetActive(false);
    }

    void onGetCash()
    {
        coinsPage.SetActive(false);
        cashPage.SetActive(true);
    }
}
