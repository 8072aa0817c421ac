using UnityEngine;

/// <summary>
/// The menu's top bar: MainMenu only looks it up.
/// </summary>
public class TopBarComponentsAnim : MonoBehaviour
{
}
