// Stand-ins for the third-party plug-ins (LeanTween, iTween, NGUI, 2D Toolkit, CN Controls, Ultimate Mobile Joystick, GameAnalytics, MotionBlur).
using System;
using System.Collections;
using UnityEngine;

// ------------------------------------------------------------------ LeanTween (Dented Pixel)
public enum LeanTweenType { linear, easeOutSine, easeInOutSine, easeInOutExpo }

public class LTDescr
{
    public LTDescr setEase(LeanTweenType easeType) => throw null;
    public LTDescr setDelay(float delay) => throw null;
    public LTDescr setLoopPingPong() => throw null;
    public LTDescr setLoopClamp() => throw null;
    public LTDescr setOnComplete(Action onComplete) => throw null;
    public LTDescr setOnComplete(Action<object> onComplete) => throw null;
}

public class LeanTween : MonoBehaviour
{
    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => throw null;
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) => throw null;
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => throw null;
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => throw null;
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => throw null;
    public static LTDescr scaleX(GameObject gameObject, float to, float time) => throw null;
    public static LTDescr rotateX(GameObject gameObject, float to, float time) => throw null;
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) => throw null;
    public static void cancel(GameObject gameObject) => throw null;
}

// ------------------------------------------------------------------ iTween (Pixelplacement)
public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public static Hashtable Hash(params object[] args) => throw null;
    public static void MoveTo(GameObject target, Hashtable args) => throw null;
    public static void RotateTo(GameObject target, Hashtable args) => throw null;
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => throw null;
    public static void Stop(GameObject target) => throw null;
}

// ------------------------------------------------------------------ NGUI (Tasharen)
public class UIWidget : MonoBehaviour { }
public class UIProgressBar : MonoBehaviour
{
    public float value { get => throw null; set => throw null; }
}
public class UISlider : UIProgressBar { }
public class UIBasicSprite : UIWidget
{
    public float fillAmount { get => throw null; set => throw null; }
}
public class UISprite : UIBasicSprite { }
public class UILabel : UIWidget
{
    public string text { get => throw null; set => throw null; }
}
public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) => throw null;
}

// ------------------------------------------------------------------ 2D Toolkit
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName;
}

// ------------------------------------------------------------------ CN Controls
public delegate void JoystickMoveEventHandler(Vector3 relativeVector);
public delegate void FingerLiftedEventHandler();
public delegate void FingerTouchedEventHandler();
public class CNJoystick : MonoBehaviour
{
    public event JoystickMoveEventHandler JoystickMovedEvent;
    public event FingerLiftedEventHandler FingerLiftedEvent;
    /// <summary>Host: the finger drags the knob (offset in joystick radii, clamped to 1).</summary>
    public void Drag(Vector3 relative) => throw null;
    /// <summary>Host: the finger lifts.</summary>
    public void Lift() => throw null;
}

// ------------------------------------------------------------------ Ultimate Mobile Joystick demo
public class UMJDemo_Joystick : MonoBehaviour
{
    public Vector2 JSK_Direction;      // knob offset from its rest position, in screen pixels
    public float JSK_TouchForce;       // 0..100 (% of the border radius)
}

// ------------------------------------------------------------------ Standard Assets (Pro) image effect, Unity 4: global namespace
public class ImageEffectBase : MonoBehaviour { }
public class MotionBlur : ImageEffectBase { }

// ------------------------------------------------------------------ GameAnalytics Unity SDK v3+
namespace GameAnalyticsSDK
{
    public class GameAnalytics : MonoBehaviour
    {
        public static void NewDesignEvent(string eventName) => throw null;
        /// <summary>Every design event sent, in order.</summary>
        public static System.Collections.Generic.List<string> Events = new System.Collections.Generic.List<string>();
    }
}