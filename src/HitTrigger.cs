/*
 * When a coin strikes an object holding a child named chest, it detaches the chest, lets physics
 * drop it and plays a lid sequence while the moveclip animations are paused. Once detached, the
 * chest is no longer found, so later hits return early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class HitTrigger : MonoBehaviour 
{

	public	AudioClip	ac_angle;

	public HitTrigger()
	{

	}

	//Sent when an incoming collider makes contact with this object's collider.
	void OnCollisionEnter( Collision other)
	{
		Transform		t				= gameObject.transform.FindChild("chest");
		if(t == null)
		{
			return;
		}

        if(other.gameObject.tag.Equals("coin"))
		{
			MainGame.mg.mp.playSE(ac_angle);

			t.parent		= null;
			StartCoroutine(showAnimation(t.gameObject));
		}
	}

	//--- to do with show animation
	IEnumerator showAnimation(GameObject	chest)
	{
		Animation	an_moveclip		= MainGame.mg.moveclip.GetComponent<Animation>();
		foreach (AnimationState state in an_moveclip) 
		{
			state.speed = 0;
		}

		Animation	an				= gameObject.transform.FindChild("chancebox1").gameObject.GetComponent<Animation>();
		AnimationState	as_open		= an.PlayQueued("open1");

		chest.rigidbody.isKinematic = false;

		int		step				= 0;
		AnimationState	as_close	= null;
		// Step 0 waits for the opening clip, then plays the same clip backward from its end; step
		// 1 waits for that; step 2 resumes moveclip at speed 1 and ends the loop.
		while(step != 3)
		{
			switch(step)
			{
				case 0:
					if(as_open == null)
					{
						as_close		= an.PlayQueued("open1");
						as_close.speed 		= - 1;
						as_close.time 		= as_close.length;
						step ++;
					}
					break;

				case 1:
					if(as_close == null)
					{
						step ++;
					}
					break;

				case 2:
					foreach (AnimationState state in an_moveclip) 
					{
						state.speed = 1.0f;
					}

					step ++;	
					break;
			}

			yield return null;
		}
	}
}
