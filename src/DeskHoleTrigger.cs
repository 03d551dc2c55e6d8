/*
 * Counts coins falling into a hole and turns quick runs of hits into star lights. Each coin plays
 * a sound and restarts a one-second window in doThreeLight, and enough hits inside it add a light
 * and drop bonus coins. FixedUpdate clears the run when the window lapses. Three lights run the
 * star ability, which starts double money on the gold hole's GoldTrigger. lightcount is static, so
 * GoldTrigger reads it to decide when to call stopLight.
 */
using UnityEngine;
using System.Collections;

public class DeskHoleTrigger : MonoBehaviour {

	public	AudioClip	ac_effect;
	public	AudioClip	ac_starlight;
	public	AudioClip	ac_fail;
	static	public			int	lightcount;				// the count of light

	private int hitcount;
	private	float	SetCombotime = 1;
	private float combotime;
	
	public GameObject	gb_goldhole;
	public	GameObject	gb_destoryhole;

	public	GameObject[]	gb_light = new GameObject[3];
	private AnimationState[] ass = new AnimationState[3];

	void	Start()
	{
		playLight();
	}

	//Sent when another object enters a trigger collider attached to this object.
	void	OnTriggerEnter(Collider	other)
	{
		if(other.gameObject.tag.Equals("coin"))
		{
			doThreeLight();

			Destroy(other.gameObject);
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.F2))
		{
			// Debug key: with hitcount forced to 4, the call below lights a star whenever
			// lightshowcount is at most 5.
			hitcount = 4;
			doThreeLight();
		}
	}

	void	doThreeLight()
	{
		MainGame.mg.mp.playSE(ac_effect);
				
		combotime = SetCombotime;
		if(combotime > 0)
		if(hitcount < SetData.sd.lightshowcount)
		{
			hitcount++;
		}

		// Example with lightshowcount 3: three coins, each within a second of the last, bring
		// hitcount to 3 here; lightcount goes from 0 to 1 and five coins of kind 0 drop.
		if(hitcount >= SetData.sd.lightshowcount)
		{
			lightcount++;
			if(lightcount > 3)
			{
				lightcount = 3;
			}

			hitcount = 0;
			switch(lightcount)
			{
				case 1:
					MainGame.mg.downGold(5,MainGame.mg.coin[0]);
					break;

				case 2:
					MainGame.mg.downGold(3,MainGame.mg.coin[1]);
					break;

				case 3:
					MainGame.mg.downGold(2,MainGame.mg.coin[2]);
					break;
			}

			// States left from a full row stay until the double-money period ends; they are reset
			// here so playLight can queue the stars again from the first.
			if(ass[2] != null)
			{
				stopLight();
			}

			playLight();
		}

		CPlayerInfo.getInstance().allcumulative 	+= 1;
	}

	void	playLight()
	{
		MainGame.mg.mp.playSE(ac_starlight);
		for(int i = 0; i < lightcount; i++)
		{
			Animation an = gb_light[i].GetComponent<Animation>();

			// Only stars without a live state are queued, so earlier lights keep looping while the
			// new one starts.
			if(ass[i] == null)
			{
				ass[i] = an.PlayQueued("3star_open");
				ass[i].wrapMode = WrapMode.Loop;
			}
		}

		runStarAbility();
	}

	//--- to do with three star ability
	void	runStarAbility()
	{
		if(lightcount >= 3)
		{
			CPlayerInfo.getInstance().addLightCount(1);
			GoldTrigger		gt;

			gt = gb_goldhole.GetComponent<GoldTrigger>();
			gt.startDoubleMoney(this);
			
			lightcount = 0;
		}

	}

	public void	stopLight()
	{
		for(int i = 0; i < ass.Length; i++)
		{
			if(ass[i] != null)
			{
				StartCoroutine(returnToStart(ass[i]));
				ass[i] = null;
			}
		}
	}

	IEnumerator returnToStart(AnimationState	ass)
	{
		// Freezes the clip on its first frame, then disables the state one frame later.
		ass.wrapMode = WrapMode.Once;
		ass.speed = 0;
		ass.normalizedTime = 00;

		yield return null;

		ass.enabled = false;
	}


	IEnumerator pushSpeed(bool isadd)
	{
		float time = 0;
		float end = SetData.sd.pushtime;

		while(true)
		{
			time += Time.deltaTime;
			if(time >= end)
			{
				for(int i = 0; i < MainGame.mg.push.Length; i++)
				{
					Animation an = MainGame.mg.push[i].GetComponent<Animation>();
					foreach (AnimationState state in an) 
					{
						if(isadd)
						{
							state.speed = SetData.sd.pushfastspeed;
						}
						else
						{
							state.speed = SetData.sd.pushslowspeed;
						}
					}
				}
				yield break;
			}
			else
			{
				for(int i = 0; i < MainGame.mg.push.Length; i++)
				{
					Animation an = MainGame.mg.push[i].GetComponent<Animation>();
					foreach (AnimationState state in an) 
					{
						state.speed = 1.0f;
					}
				}


			}

			yield return null;
		}
	}

	void FixedUpdate()
	{
		combotime -= Time.deltaTime;
		if(combotime <= 0)
		if(hitcount > 0)
		if(hitcount < 5)
		{
			MainGame.mg.mp.playSE(ac_fail);

			hitcount = 0;
		}
		
	}
}
