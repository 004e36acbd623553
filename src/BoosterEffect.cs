/*
 * Leaves an afterimage trail by cloning the whole object every 0.07 seconds while enabled. Each
 * clone is frozen, stripped of its scripts and ball, made 20% opaque and destroyed after 0.3
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class BoosterEffect : MonoBehaviour {

	void Start () {
		StartCoroutine(Co_BoosterEffect());
	}
	
	IEnumerator Co_BoosterEffect ()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.07f);
			// Disabling the component pauses the trail without stopping the coroutine.
			if(!enabled)
				continue;
			Animator anim = (Instantiate(gameObject, transform.position, transform.rotation) as GameObject).GetComponent<Animator>();
			anim.enabled = false;
			PlayerAnimationControl pa = anim.GetComponent<PlayerAnimationControl>();
			if(pa != null)
			{
				Destroy(pa);
			}
			Hand[] hands = anim.GetComponentsInChildren<Hand>();
			for(int i = 0; i < hands.Length; i++)
			{
				Destroy(hands[i]);
			}
			BasketBall ball = anim.GetComponentInChildren<BasketBall>();
			if(ball != null) Destroy(ball.gameObject);
			// Removing the copied BoosterEffect keeps clones from spawning clones of their own.
			BoosterEffect be = anim.GetComponent<BoosterEffect>();
			if(be != null)
				Destroy(be);
			SkinnedMeshRenderer sr = anim.GetComponentInChildren<SkinnedMeshRenderer>();
			if(sr != null)
			{
				Color color = sr.material.color;
				color.a = 0.2f;
				sr.material.color = color;
				// Reading sr.material creates a per-clone copy, so that copy is destroyed along
				// with the clone.
				Destroy(sr.material, 0.3f);
			}
			Destroy(anim.gameObject, 0.3f);
		}
		
	}
}
