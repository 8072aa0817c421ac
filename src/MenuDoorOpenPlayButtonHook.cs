using UnityEngine;

public class MenuDoorOpenPlayButtonHook : MonoBehaviour
{
    public void ForceSetHasPlayed() { }
}
