using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Chance box. The first coin to hit it releases its "chest" child and plays the open and close
/// clips.
/// </summary>
class HitTrigger : MonoBehaviour 
{

	public	AudioClip	ac_angle;

	public HitTrigger()
	{

	}

	//Sent when an incoming collider makes contact with this object's collider.
	void OnCollisionEnter( Collision other)
	{
		Animation	an				= gameObject.GetComponent<Animation>();
		Transform		t				= gameObject.transform.FindChild("chest");
		// Once the chest has been detached, later hits do nothing.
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
	IEnumerator showAnimation(GameObject	t)
	{
		// Freezes the moveclip animations while the box opens. Step 2 restores speed 1.
		Animation	ann				= MainGame.mg.moveclip.GetComponent<Animation>();
		foreach (AnimationState state in ann) 
		{
			state.speed = 0;
		}

		Animation	an				= gameObject.transform.FindChild("chancebox1").gameObject.GetComponent<Animation>();
		AnimationState	aas			= an.PlayQueued("open1");

		// Lets the detached chest fall under physics.
		t.rigidbody.isKinematic = false;

		int		step				= 0;
		AnimationState	aaas		= null;
		while(step != 3)
		{
			switch(step)
			{
				case 0:
					if(aas == null)
					{
						aaas			= an.PlayQueued("open1");
						// Replays open1 backward from its end to close the box.
						aaas.speed 		= - 1;
						aaas.time 		= aaas.length;
						step ++;
					}
					break;

				case 1:
					if(aaas == null)
					{
						step ++;
					}
					break;

				case 2:
					foreach (AnimationState state in ann) 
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
