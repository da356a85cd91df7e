/*
 * Applies explosion forces to rigidbodies: on each enable a small push to every rigidbody in its
 * own hierarchy, and through Expldoe2 a strong blast on nearby colliders.
 */
using UnityEngine;

public class ExplodeRigidbody : MonoBehaviour
{
    public bool exp;
    public bool exploded = false;
    float power = 15000.0f;
    float radius = 15.0f;
    void OnEnable()
    {
        exploded = false;
        Explode ();
    }
    void FixedUpdate ()
    {
    }
    public void Explode ()
    {
        foreach (Transform r in this.GetComponentsInChildren <Transform>())
        {
            if ( r.GetComponent <Rigidbody> () )
            {

                // Centered on each body's own position with an upward modifier of 7, so the push
                // points mostly upward.
                r.GetComponent <Rigidbody> ().AddExplosionForce (15, r.position, 10, 7);

            }

        }
    }
    public void Explode (Rigidbody r)
    {
        Debug.Log ("EXPLODE ");
        r.AddExplosionForce (15, r.position, 10, 7);
    }

    public void Expldoe2 ()
    {
        Collider[] colliders = Physics.OverlapSphere (transform.position, radius);

        foreach (Collider r in colliders)
        {
            // Skips colliders tagged Player and applies power 15000 within radius 15 from this
            // object's position.
            if ( r && r.GetComponent <Rigidbody> () && r.tag != "Player" )
            {
                Debug.Log ("EXPLODE " + r.name);

                r.GetComponent <Rigidbody> ().AddExplosionForce (power, transform.position, radius, 7000f);

            }

        }

    }

}
