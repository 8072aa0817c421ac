using System;
using UnityEngine;

public class FiringButtonController : MonoBehaviour
{
    public static event Action OnFiringStart;
    public static event Action OnFiringStop;
}
