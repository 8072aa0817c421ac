// Stand-in for NGUI 3.x (Tasharen): widgets keep their values; NGUITools.SetActive with its compatibility rule.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float v = 1f;
    public float value { get => v; set => v = Mathf.Clamp(value, 0f, 1f); }
}

public class UISprite : MonoBehaviour
{
    float fill = 1f;
    public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
}

public class UILabel : MonoBehaviour
{
    public string text { get; set; } = "";
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    // Activates t; when all its children are inactive, activates them the same way.
    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        foreach (Transform c in t) if (c.gameObject.activeSelf) return;
        foreach (Transform c in t) Activate(c);
    }
}
