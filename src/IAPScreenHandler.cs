using UnityEngine;

public class IAPScreenHandler : MonoBehaviour
{
    void onGetCoins() { }
    void onGetCash() { }
}
