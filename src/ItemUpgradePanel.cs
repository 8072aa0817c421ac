using System;
using UnityEngine;

public class ItemUpgradePanel : MonoBehaviour
{
    public void SendItemsUpgradeRequest(Action onDone) { }
}
