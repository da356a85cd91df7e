/*
 * Runs a zombie's ragdoll. Init builds a lookup of four named bones, and OnEnable makes all
 * ragdoll rigidbodies kinematic and widens their colliders. On death, TurnKinmeatic moves the
 * bodies to the ragdoll layer and lets them move. For a short time after that, FixedUpdate pushes
 * the spine away from the AI's LastAttackPos on each physics step, and Despawn then destroys the
 * AI's GameObject after a random delay. Slice and UseTheForce apply single forces at the head or
 * spine. parentAI must be set by TurnKinmeatic or Slice before FixedUpdate or Despawn use it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class BodyParts : MonoBehaviour
{
    /// <summary>
    /// Layer given to this object and to each ragdoll body by SetLayerForAllChildren.
    /// </summary>
    private const int LAYER_RAGDOLL = 25;


    [SerializeField]
    private bool DEBUG = false;

    public ZombieType ZombieType;

    public Transform Head;
    public Transform Spine;
    public Transform LeftHand;
    public Transform RightHand;

    public float ForceAdd = 3f;

    /// <summary>
    /// Fetched the first time Slice or UseTheForce runs, not in Init.
    /// </summary>
    private clsurgent urg = null;

    /// <summary>
    /// Filled by Init; GetBodyPart reads it, so it is null until Start has run Init.
    /// </summary>
    private Dictionary<BodyPartType, Transform> bodyParts;
    private AIZombie parentAI;

    /// <summary>
    /// Every loop here uses this array directly, so it must be assigned in the inspector, even if
    /// it is empty.
    /// </summary>
    public Rigidbody[] Rigidbodies;

    /// <summary>
    /// Starts at 0 and goes down on each frame while dissolve is true; its value drives
    /// _DissolvePower.
    /// </summary>
    private float sliceAmount = 0f;
    private bool dissolve = false;
    public float dissolveSpeed = 900f;
    private SkinnedMeshRenderer skinnedMesh;

    [SerializeField]
    private float hitForce = 1f;
    private string colliderName;

    /// <summary>
    /// Taken once in Init, so headshots are matched against the head's name at that time.
    /// </summary>
    private string headPartName;

    [SerializeField]
    private Rigidbody rigidBodyForce;

    [SerializeField]
    private Vector3 forcePos;

    // Hitforce adjustment
    private bool useTheForce = false;
    private bool isExplosion = false;
    /// <summary>
    /// Set in TurnKinmeatic before Despawn starts, because Despawn waits this long before it
    /// destroys anything.
    /// </summary>
    private float despawnDelay = 0f;


    void Start()
    {
        Init();
	}


    public void Init()
    {
        skinnedMesh = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();

        bodyParts = new Dictionary<BodyPartType, Transform>();
        // Head must be assigned; if it is null, this throws and the lookup is left unfilled.
        headPartName = Head.name;
        bodyParts.Add(BodyPartType.HEAD, Head);
        bodyParts.Add(BodyPartType.SPINE, Spine);
        bodyParts.Add(BodyPartType.LEFT_HAND, LeftHand);
        bodyParts.Add(BodyPartType.RIGHT_HAND, RightHand);
    }

    private void InitRagdoll()
    {
        // Enlarge the radius of each non null collider, to prevent self collide
        foreach (var body in Rigidbodies)
        {
            // Enable joint projection
            CharacterJoint joint = body.gameObject.GetComponent<CharacterJoint>();
            if (joint != null)
            {
                // Projection pulls a joint back when it stretches too far, which keeps limbs from
                // drifting apart.
                joint.enableProjection = true;
            }

            CapsuleCollider capsule = body.gameObject.GetComponent<CapsuleCollider>();
            if (capsule != null)
            {
                // Each OnEnable call multiplies the radius again, so being enabled twice gives 1.1
                // × 1.1 = 1.21 times the capsule radius.
                capsule.radius *= 1.1f;
            }

            SphereCollider sphere = body.gameObject.GetComponent<SphereCollider>();
            if (sphere != null)
            {
                sphere.radius *= 1.15f;
            }
        }
    }


    private void OnGUI()
    {

        if (!DEBUG)
        {
            return;
        }

        GUILayout.Label("LMB to shoot the Dummy, RMB to rotate the camera.");
        // colliderName starts as null, which does not equal string.Empty, so the label shows
        // before any hit is recorded.
        if (colliderName != string.Empty)
            GUILayout.Label("Last Bone Hit: " + colliderName);
    }

    void SetupDissolveShader()
    {
        if (skinnedMesh != null)
        {
            dissolve = false;
            sliceAmount = 0.0f;

            // Accessing .material gives this renderer its own material copy, so the shader swap
            // affects only this zombie.
            skinnedMesh.material.shader = Singleton<GameManager>.Instance.DissolveShader;
            skinnedMesh.material.SetColor("_DissolveEmissionColor", Singleton<GameManager>.Instance.DissolveEmissionColor);
            skinnedMesh.material.SetFloat("_DissolveEmissionThickness", -0.05f);
            skinnedMesh.material.SetTexture("_DissolveTex", Singleton<GameManager>.Instance.DissolvePattern);
        }
        else
        {
            Debug.LogError("SetupDissolveShader: skinnedmesh is null!");
        }
    }

    void Dissolve()
    {
        sliceAmount -= Time.deltaTime * dissolveSpeed;
        // Example: with dissolveSpeed 900 and a 0.016 s frame, sliceAmount drops by 14.4; Sin(0.9)
        // is about 0.783, so _DissolvePower falls to about 0.65 − 11.3 = −10.6 after one frame.
        skinnedMesh.material.SetFloat("_DissolvePower", 0.65f + Mathf.Sin(0.9f) * sliceAmount);
    }

    IEnumerator StartDissolve()
    {
        yield return new WaitForSeconds(3);
        dissolve = true;
        StartCoroutine(Despawn());
    }

    private IEnumerator Despawn()
    {
        // Additional failsafe delay
        yield return new WaitForSeconds(despawnDelay);

        System.DateTime begin = System.DateTime.Now;
        int del = NGUITools.RandomRange(3, 20);

        // This uses parentAI, which only TurnKinmeatic or Slice set.
        Destroy(parentAI.gameObject);
        Helpers.DebugLogTime(begin, "Final despawn delay: " + del + ".Despawn");
    }

    void Update()
    {
        // Runs before the DEBUG check, so dissolving also happens in normal play.
        if (dissolve)
        {
            Dissolve();
        }

        if (!DEBUG)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 100f))
            {
                colliderName = hit.collider.name;
            }
        }
    }

    public BodyPartType GetHitReaction(ref RaycastHit hit, Vector3 direction)
    {
        // Only the head is matched, by its name; any other collider gives NOTHING.
        if (hit.collider.name.Equals(headPartName))
        {
            Debug.Log("Headshot");
            return BodyPartType.HEAD;
        }

        return BodyPartType.NOTHING;
    }

    void OnEnable()
    {
        SetKinametic(true);
        InitRagdoll();
    }

    private Rigidbody FindRigidbodyObject(Transform transf)
    {
        if (Rigidbodies.Length > 0)
        {
            foreach (var body in Rigidbodies)
            {
                // Matches by GameObject name and returns the first match, or null when nothing
                // matches or the array is empty.
                if (body.name.Equals(transf.name))
                {
                    return body;
                }
            }
        }

        return null;
    }

    private void SetLayerForAllChildren()
    {
        gameObject.layer = LAYER_RAGDOLL;

        if (Rigidbodies.Length > 0)
        {
            foreach (var body in Rigidbodies)
            {
                body.gameObject.layer = LAYER_RAGDOLL;
            }
        }
    }

    private void SetKinametic(bool isKinematic)
    {
        foreach (var body in Rigidbodies)
        {
            body.isKinematic = isKinematic;
        }
    }

    private void DisableRigid()
    {
        foreach (var body in Rigidbodies)
        {
            Collider c = body.GetComponent<Collider>();
            if (c)
            {
                c.enabled = false;
            }
        }
    }



    public void TurnKinmeatic(AIZombie ai, bool explosiveForce)
    {
        parentAI = ai;

        Vector3 directionOfHit = (ai.LastAttackPos - transform.position);

        // If no ragdoll body has the spine's name, this is null, and the distance log below
        // throws.
        rigidBodyForce = FindRigidbodyObject(GetBodyPart(BodyPartType.SPINE));

        SetLayerForAllChildren();
        SetKinametic(false);
        isExplosion = explosiveForce;

        Debug.Log("BodyParts: distance from player: " + (Singleton<PlayerManager>.Instance.FPSPlayerObj.transform.position - rigidBodyForce.transform.position ).magnitude);
        useTheForce = true;
        StartCoroutine(StopForce());
        // NGUITools.RandomRange gives a whole number between 2 and 5 seconds.
        despawnDelay = NGUITools.RandomRange(2, 5);
        StartCoroutine(Despawn());
    }

    IEnumerator StopForce()
    {

        float delay = 0;
        // The push lasts 0.2 s for explosions and 0.12 s otherwise. At a 0.02 s fixed step, that
        // is about 10 or 6 FixedUpdate pushes.
        if (isExplosion)
            delay = 0.2f;
        else
            delay = 0.12f;

        yield return new WaitForSeconds(delay);
        useTheForce = false;
    }


    // ---------------HITFORCE ADJUSTMENT-----------------//
    private void FixedUpdate()
    {
        if (useTheForce)
        {

            // explosion fix
            if (isExplosion)
            {
                // The direction vector is not normalized, so the push grows with distance: a spine
                // 2 units from LastAttackPos gets an impulse of 60 per step here and 54 in the
                // other branch.
                rigidBodyForce.AddForce(-(parentAI.LastAttackPos - rigidBodyForce.transform.position) * 30f, ForceMode.Impulse);

            }
            else
            {
                rigidBodyForce.AddForce(-(parentAI.LastAttackPos - rigidBodyForce.transform.position) * 27f, ForceMode.Impulse);

            }
        }
    }
    // ---------------------------------------------------//

    public Transform GetBodyPart(BodyPartType type)
    {
        Transform bodyPart = null;
        // TryGetValue leaves null when the key is missing, so a missing part and an unassigned one
        // both log the error and return null.
        bodyParts.TryGetValue(type, out bodyPart);

        if (bodyPart == null)
        {
            Debug.LogError("GetBodyPart - requsted body part is null");
            return null;
        }

        return bodyPart;
    }

    // Push the head away from the last attack position
    public void Slice(BodyPartType type, AIZombie ai)
    {
        parentAI = ai;

        if (urg == null)
        {
            urg = GetComponent<clsurgent>();
        }
        // The force points away from LastAttackPos through the head. At a fixedDeltaTime of 0.02,
        // its size is 500.
        Head.GetComponent<Rigidbody>().AddForceAtPosition((Head.transform.position - parentAI.LastAttackPos).normalized * 1f / Time.fixedDeltaTime * 10f, Head.transform.position);

    }


    public void UseTheForce(Vector3 pos)
    {
        if (urg == null)
        {
            urg = GetComponent<clsurgent>();
        }

        Vector3 directionOfHit = (pos - transform.position);

        // The branch depends on this object's own name; with any other name, no force is applied.
        if (Head != null && transform.name == "LHR Front")
        {
            // Force grows with distance and with 1/fixedDeltaTime: at 0.02 s, a hit 1 unit away
            // gives 1/0.02 × 100 = 5000.
            Head.GetComponent<Rigidbody>().AddForceAtPosition(-directionOfHit * 1f / Time.fixedDeltaTime * 100f, Head.transform.position);
        }
        else if (Spine != null && transform.name == "LHR Back")
        {
            Spine.GetComponent<Rigidbody>().AddForceAtPosition(-directionOfHit * 1f / Time.fixedDeltaTime * 100f, Spine.transform.position);
        }
    }
}
