using System;
using UnityEngine;

/// <summary>
/// Fires attack events at set points in the clip instead of relying on clip animation events.
/// </summary>
public class AnimEventSystem : StateMachineBehaviour
{
    /// <summary>
    /// These are normalized-time points, where 1.0 is one pass through the clip. The current time
    /// is rounded to two decimals before comparing, and an event fires on the first frame that
    /// reaches its value.
    /// </summary>
    private const double ATTACK_SFX = 0.30;
    private const double ATTACK_SEND = 0.36;

    public bool IsAttackAnimation = false;
    private AIZombie currentAI;
    private double lastTime;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        currentAI = animator.gameObject.GetComponent<AIZombie>();
        lastTime = 0;

        string id = currentAI.ID;
    }

    // Simulates animation events on the missed frame(s)
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // While paused or after the player dies, no attack event fires and EndAnimation isn't
        // called.
        if (Singleton<GameManager>.Instance.IsPaused || Singleton<PlayerManager>.Instance.IsDead)
        {
            return;
        }

        double currentTime = stateInfo.normalizedTime;
        currentTime = Math.Round(currentTime, 2);

        if (IsAttackAnimation)
        {
            if (lastTime < ATTACK_SFX && currentTime >= ATTACK_SFX)
            {
                currentAI.CurrentEvent(AnimAction.SFX_ATTACK);
            }
            if (lastTime < ATTACK_SEND && currentTime >= ATTACK_SEND)
            {
                currentAI.CurrentEvent(AnimAction.ATTACK);
            }
        }
        lastTime = currentTime;

        // Exit condition
        if (stateInfo.normalizedTime >= 1f)
        {
            currentAI.EndAnimation();
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
