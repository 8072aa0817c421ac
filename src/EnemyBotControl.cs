using UnityEngine;

public class EnemyBotControl : MonoBehaviour
{
    public enum EnemyBotAnim { Walk, Jump, Death }
    public bool activateJumpMode;
    public Animator ani;
    public void PlayAnimation(EnemyBotAnim anim) { }
    public void fireRocket() { }
}
