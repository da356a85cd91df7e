/*
 * Relays hits on a body part to its owning AIZombie and tags its object "Flesh" at Start.
 */
using UnityEngine;

public class BodyDamage : MonoBehaviour
{
	
	public AIZombie Parent;
	
	
	private void Start()
	{
		gameObject.tag = "Flesh";
		
	}
	
	public void ApplyDamage(float dmg, Vector3 direction, Vector3 pos, bool canExplode)
	{
		// Hits are dropped silently when no Parent is assigned or it is already dead.
		if(Parent != null && !Parent.IsDead)
		{
			Parent.ApplyDamage(dmg, direction, pos, canExplode);
		}
	}
		
	public void ApplyDamage(float dmg, Vector3 direction, Vector3 pos, ref RaycastHit hit)
	{
		if(Parent != null && !Parent.IsDead)
		{
			Parent.ApplyDamage(dmg, direction, pos, ref hit);
		}
	}

}
