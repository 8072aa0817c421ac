// Stand-in for Unity 4 Standard Assets' MotionBlur image effect (global namespace): nothing is drawn.
using UnityEngine;

public class MotionBlur : MonoBehaviour { }
