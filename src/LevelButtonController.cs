using UnityEngine;

public class LevelButtonController : MonoBehaviour
{
    public int level;
    public TextMesh label;
    public Animator robot;

    // The button's tap.
    public void OnClick()
    {
        LevelButtonsInitializer.SelectLevel(level);
    }

    // The robot walks out 2 s later.
    public void DelayWalk()
    {
        Invoke("Walk", 2f);
    }

    void Walk()
    {
        if (robot != null)
            robot.SetTrigger("Walk");
    }
}
