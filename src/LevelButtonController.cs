using UnityEngine;

public class LevelButtonController : MonoBehaviour
{
    public void DelayWalk() { }
}
