using UnityEngine;


[RequireComponent(typeof (ThirdPersonCharacter))]
public class AICharacterControl : MonoBehaviour
{
    public float targetChangeTolerance = 1f;

    public UnityEngine.NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding
    public ThirdPersonCharacter character { get; private set; } // the character we are controlling
    private Vector3 targetPos;
	[SerializeField] private Transform target;                                    // target to aim for
	protected Vector3 lastTarget;
	private AIZombie zomb;

    /// <summary>
    /// Must run before the first FixedUpdate or any setter, since agent and character stay null
    /// until then.
    /// </summary>
    public void Init(AIZombie ai)
    {
        // get the components on the object we need ( should not be null due to require component so no need to check )
        agent = GetComponentInChildren<UnityEngine.NavMeshAgent>();
        character = GetComponent<ThirdPersonCharacter>();
		zomb = ai;
    }


    private void FixedUpdate()
    {
        if (target != null)
        {
            // Re-plans only when the target is more than the tolerance from the last planned
            // point. targetPos starts at zero, so with tolerance 1 a target at (0.5, 0, 0) gets no
            // path at first.
            if ((target.position - targetPos).magnitude > targetChangeTolerance)
            {
                targetPos = target.position;
                agent.SetDestination(targetPos);
            }
            
            // The character moves itself, so the agent is snapped back each step to plan from the
            // character's real position.
            agent.transform.position = transform.position;
            


            // use the values to move the character
            if(character.Animator != null)
                character.Move(agent.desiredVelocity, false, false, transform.position+ (transform.forward*100f));

        }
        else
        {
            // We still need to call the character's move function, but we send zeroed input as the move param.
            character.Move(Vector3.zero, false, false, transform.position + (transform.forward * 100f));
        }

    }


    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    /// <summary>
    /// targetPos is kept, so a new target near it won't re-plan until it moves past the tolerance.
    /// </summary>
    public void Stop()
    {
        target = null;
    }

    public void SetAgentSettings(float speed, float acc, float stopDist)
    {
        agent.acceleration = acc;
        agent.speed = speed;
        agent.stoppingDistance = stopDist;
    }

    public void SetAgentSettings(float speed, float stopDist)
    {
        agent.speed = speed;
        agent.stoppingDistance = stopDist;
    }

    public void SetSpeed(float speed)
    {
        agent.speed = speed;
    }
}
