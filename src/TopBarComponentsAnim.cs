using UnityEngine;

public class TopBarComponentsAnim : MonoBehaviour
{
}
