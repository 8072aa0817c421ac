using UnityEngine;

/// <summary>
/// The garage door: opens once when Play is pressed.
/// </summary>
public class MenuDoorOpenPlayButtonHook : MonoBehaviour
{
    public Transform door;
    public Vector3 openPosition;
    bool hasPlayed;

    void OnEnable()
    {
        MainMenu.OnPlayPressed += OpenDoor;
    }

    void OnDisable()
    {
        MainMenu.OnPlayPressed -= OpenDoor;
    }

    void OpenDoor()
    {
        if (hasPlayed)
            return;
        hasPlayed = true;
        LeanTween.moveLocal(door.gameObject, openPosition, 1f);
    }

    // Back from gameplay: the door stands open at once.
    public void ForceSetHasPlayed()
    {
        hasPlayed = true;
        door.localPosition = openPosition;
    }
}
