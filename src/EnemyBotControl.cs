/*
 * Plays animator triggers for enemy bots and fires their rocket at the object tagged PlayerTank.
 */
using UnityEngine;

public class EnemyBotControl : MonoBehaviour
{
    public enum EnemyBotAnim { Walk, Jump, Death }
    public bool activateJumpMode;
    public Animator ani;
    public RocketController rocket;

    // A bot without an Animator keeps playing its legacy Animation.
    public void PlayAnimation(EnemyBotAnim anim)
    {
        // The trigger name is the enum name: Walk, Jump or Death.
        if (ani != null)
            ani.SetTrigger(anim.ToString());
    }

    public void fireRocket()
    {
        GameObject player = GameObject.FindGameObjectWithTag("PlayerTank");
        if (player)
            rocket.fire(player.transform);
    }
}
