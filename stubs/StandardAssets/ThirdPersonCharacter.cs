// Stand-in for Unity Standard Assets' ThirdPersonCharacter: Move only turns the character to face its movement.
using UnityEngine;

public class ThirdPersonCharacter : MonoBehaviour
{
    public Animator Animator => GetComponent<Animator>();

    // The NavMeshAgent moves the object; no animation is driven.
    public void Move(Vector3 move, bool crouch, bool jump, Vector3 lookPos)
    {
        var flat = new Vector3(move.x, 0f, move.z);
        if (flat.sqrMagnitude > 0.0001f) transform.rotation = Quaternion.LookRotation(flat);
    }
}
