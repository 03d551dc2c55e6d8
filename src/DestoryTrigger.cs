/*
 * Handles coins falling through a second exit. Normally it destroys them, but between setAddMoney
 * and the end of its timer it forwards each coin to the gold hole's GoldTrigger, so the coin pays
 * out as if caught there.
 */
using UnityEngine;
using System.Collections;

public class DestoryTrigger : MonoBehaviour {

	public	GameObject		gb_effect1;
	public	GameObject		gb_effect2;
	public	GameObject		gb_goldtrigger;		//--- gold hole

	public	AudioClip		clip_effect;

	private bool			addMoney;				//--- if add money for double
	private	DeskHoleTrigger	dht;

	public	void	setAddMoney(DeskHoleTrigger	dht,float	time)
	{
		this.dht = dht;
		startAddMoney();
		// After time seconds the coroutine turns the effects off and calls stopLight on the
		// DeskHoleTrigger passed in.
		StartCoroutine(showMessageObject(0,time));
	}

	//--- start add money
	public	void	startAddMoney()
	{
		addMoney = true;
		gb_effect1.SetActiveRecursively(true);
		gb_effect2.SetActiveRecursively(true);
	}

	//--- stop add money
	public	void	stopAddMoney()
	{
		gb_effect1.SetActiveRecursively(false);
		gb_effect2.SetActiveRecursively(false);
		addMoney = false;
	}

	IEnumerator showMessageObject(float	time,float end)
	{
		while(true)
		{
			time += Time.deltaTime;

			if(time >= end)
			{
				stopAddMoney();
				dht.stopLight();
				break;
			}

			yield return null;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag.Equals("coin"))
		{
			if(addMoney)
			{
				GoldTrigger	gt = gb_goldtrigger.GetComponent<GoldTrigger>();		
				gt.OnTriggerEnter(other);
			}
			else
			{
				// Objects named exactly "coin" are destroyed without the sound.
				if(!other.gameObject.name.Equals("coin"))
				{
					MainGame.mg.mp.playSE(clip_effect);
				}

				Destroy(other.gameObject);
			}
		}
	}
}
