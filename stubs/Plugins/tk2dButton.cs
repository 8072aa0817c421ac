// Stand-in for 2D Toolkit's tk2dButton: a click (the OnClick message) sends messageName to targetObject while enabled.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName;

    void OnClick()
    {
        if (enabled && targetObject != null && !string.IsNullOrEmpty(messageName)) targetObject.SendMessage(messageName);
    }
}
