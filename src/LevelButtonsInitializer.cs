using System;
using UnityEngine;

public class LevelButtonsInitializer : MonoBehaviour
{
    public static event Action OnLevel2Selected;
}
