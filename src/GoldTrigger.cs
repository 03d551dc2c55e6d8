/*
 * Scores whatever falls into the gold hole. OnTriggerEnter drops extra coins for chests, silver
 * and gold, adds points to cumulative, pays money through CPlayerInfo and opens a one-second combo
 * window for coin-tagged objects. When FixedUpdate sees that window lapse, it checks combo
 * achievements, updates the ability bar and shows the combo count, which moves cumulative into the
 * player's running total. startDoubleMoney, called when three star lights are earned, sets
 * isdouble for doubletime seconds, doubling drops, points and money.
 */
using UnityEngine;
using System.Collections;

class GoldTrigger : MonoBehaviour {

	private int		coin_combo;
	private int		sliver_combo;
	private int		gold_combo;
	private bool	combostart;
	private float	combotime;
	private	float	SetCombotime = 1;
	
	private int		combo;
	private int		cumulative;

	public	AudioClip	ac_effect;
	public	AudioClip	ac_chest;
	public	GameObject	gb_double;
	public	GameObject	gb_cumulative;

	private AnimationState		as_combo;
	private	GameObject[]		gb_effect = new GameObject[2];
	private GameObject[]		gb_showtime = new GameObject[3];

	private MaterialSprite[]	number_showtime = new MaterialSprite[3];
	private Color[]				color = new Color[3];

	private bool				isdouble;
	private Vector3				pos;

	private DeskHoleTrigger		dht;

	private	int					bar_index;

	private	Material			material_bar;
	private A3DBar				bar;

	void	Awake()
	{
		for (int i = 0; i < number_showtime.Length; i++)
		{
			gb_showtime[i] = gb_cumulative.transform.GetChild(i).gameObject;
			MeshRenderer mr = gb_showtime[i].GetComponent<MeshRenderer>();
			// Digit slots are stored in reverse child order, so child 0 renders the last digit;
			// each material is a ten-frame sprite, one frame per digit.
			number_showtime[number_showtime.Length - 1 - i] = new MaterialSprite(mr.material, 10, 1);
		}

		// Three bar colours, one per value of getlightSlotCoinIndex, which also selects the
		// ability object granted when the bar fills.
		color[0].a = 1;
		color[0].r = 0.282353f;
		color[0].g = 0.7176471f;
		color[0].b = 0.5843137f;

		color[1].a = 1;
		color[1].r = 0.5921569f;
		color[1].g = 0.7764706f;
		color[1].b = 0.1294118f;

		color[2].a = 0.6078431f;
		color[2].r = 0.7294118f;
		color[2].g = 0.1882353f;
		color[2].b = 0.1764706f;

		gb_effect[0] = GameObject.Find("flash_green1");
		gb_effect[0].SetActiveRecursively(false);
		gb_effect[1] = GameObject.Find("flash_green2");
		gb_effect[1].SetActiveRecursively(false);
	}

	void	Start()
	{
		GameObject	ob;
		MeshRenderer	mr;

		ob = GameObject.Find("button_hp");
		mr = ob.GetComponent<MeshRenderer>();
		material_bar = mr.material;
		bar = ob.GetComponent<A3DBar>();
		
		setCumulativeReward();
		setBarColor();
	}

	void	setBarColor()
	{
		bar_index = SetData.sd.getlightSlotCoinIndex();
		material_bar.color = color[bar_index];
	}

	//--- to do with cumulative number
	public void	setCumulativeShow()
	{
		// With nothing earned the display keeps its previous number.
		if(cumulative == 0)
		{
			return;
		}

		int oldnum = cumulative;

		for (int i = 0; i < number_showtime.Length; i++)
		{
			number_showtime[i].setFrame(0);
		}

		// Fills digits from the right: for 47, slot 2 gets 7, then 40/10 leaves 4 for slot 1;
		// digits past the third are dropped.
		for (int i = number_showtime.Length-1; oldnum > 0 && i >= 0; oldnum /= 10, i--)
		{
			int x = oldnum % 10;
			number_showtime[i].setFrame(x);
			oldnum -= x;
		}

		CPlayerInfo.getInstance().allcumulative += cumulative;
		cumulative = 0;
	}

	public	void	startDoubleMoney(DeskHoleTrigger	dht)
	{
		this.dht = dht;
		StartCoroutine(showMessageObject(0,SetData.sd.doubletime));
	}

	IEnumerator showMessageObject(float	time,float end)
	{
		while(true)
		{
			time += Time.deltaTime;

			if(time >= end)
			{
				isdouble = false;
				gb_effect[0].SetActiveRecursively(false);
				gb_effect[1].SetActiveRecursively(false);

				// runStarAbility sets lightcount to 0 when the double starts, so the stars are
				// reset here unless a new light was earned meanwhile.
				if(DeskHoleTrigger.lightcount == 0)
				{
					dht.stopLight();
				}
				break;
			}
			
			// Set again every frame, so the effects and doubling stay on for the whole period.
			isdouble = true;
			gb_effect[0].SetActiveRecursively(true);
			gb_effect[1].SetActiveRecursively(true);
			
			yield return null;
		}
	}

	void FixedUpdate()
	{
		if(combostart)
		if(combotime > 0)
		{
			combotime -= Time.deltaTime;
			if(combotime <= 0)
			{
				combostart = false;
				combo = coin_combo + sliver_combo + gold_combo;

				CPlayerInfo	cpi;

				cpi = CPlayerInfo.getInstance();

				//--- check if to earn achievement
				if(coin_combo == 3)
				{
					cpi.openArchievement(0,0);
				}
				if(coin_combo == 4)
				{
					cpi.openArchievement(0,1);
				}

				//--- sliver
				if(sliver_combo == 2)
				{
					cpi.openArchievement(0,2);
				}
				//--- three sliver
				if(sliver_combo == 3)
				{
					cpi.openArchievement(0,3);
				}

				if(gold_combo == 2)
				{
					cpi.openArchievement(0,4);
				}
				if(gold_combo == 3)
				{
					cpi.openArchievement(0,5);
				}

				//--- set cumulative
				setCumulativeReward();
				
				//--- set to do with animation
				setAnimation();

				coin_combo 		= 0;
				sliver_combo 	= 0;
				gold_combo 		= 0;
			}
		}
	}

	//--- to do with cumulative money change to ability
	void	setCumulativeReward()
	{
		// Strictly greater: with cointoabilitycount 50, a total of 55 grants one ability, keeps 5
		// and shows 10 percent, while exactly 50 stays at 100. Only one ability is granted per
		// call.
		if(CPlayerInfo.getInstance().allcumulative > SetData.sd.cointoabilitycount)
		{
			CPlayerInfo.getInstance().allcumulative -= SetData.sd.cointoabilitycount;
			MainGame.mg.changeCoinToAbility(SetData.sd.gb_ability[bar_index]);
			setBarColor();
		}
		bar.setPercent(CPlayerInfo.getInstance().allcumulative * 100 / SetData.sd.cointoabilitycount);
	}

	//--- to do with animation
	void	setAnimation()
	{
		if(MainGame.getScreenType() == 0)
		{
			StartCoroutine(showAnimation(gb_cumulative,"combo_up"));
		}
		else if(MainGame.getScreenType() == 1)
		{
			StartCoroutine(showAnimation(gb_cumulative,"combo_up_i"));
		}

		setCumulativeShow();
		
		if(isdouble)
		{
			if(MainGame.getScreenType() == 0)
			{
				StartCoroutine(showAnimation(gb_double,"combo_go3"));
			}
			else if(MainGame.getScreenType() == 1)
			{
				StartCoroutine(showAnimation(gb_double, "combo_go3_i"));
			}
		}
	}

	//--- to do with show animation
	public	IEnumerator	showAnimation(GameObject	gb,string	name)
	{
		gb.SetActiveRecursively(true);
		Animation	an					= gb.GetComponent<Animation>();
		AnimationState	ass				= an.PlayQueued(name);

		while(true)
		{
			// Loops until the queued state reads as null, then hides the object.
			if(ass == null)
			{
				gb.SetActiveRecursively(false);
				break;
			}
			yield return null;
		}
	}

	//Sent when another object enters a trigger collider attached to this object.
	public void	OnTriggerEnter(Collider other)
	{
		CPlayerInfo	cpi = CPlayerInfo.getInstance();

		int			double_count = 1;

		if(isdouble)
		{
			double_count = 2;
		}

		if(other.gameObject.name.Equals("chest"))
		{
			// Picks two different reward kinds: the second index adds 1 to 4 to the first modulo
			// 5, e.g. 3 plus 4 gives 2, so it never repeats the first.
			int	count = Random.Range(0,5);
			downChestReward(double_count,count);
			downChestReward(double_count,(count+Random.Range(1,5))%5);
			MainGame.mg.mp.playSE(ac_chest);
		}
		else if(other.gameObject.name.Equals("sliver"))
		{
			MainGame.mg.downGold(SetData.sd.silverdowncount * double_count,MainGame.mg.coin[1]);
			MainGame.mg.mp.playSE(ac_chest);
		}
		else if(other.gameObject.name.Equals("gold"))
		{
			MainGame.mg.downGold(SetData.sd.golddowncount * double_count,MainGame.mg.coin[2]);
			MainGame.mg.mp.playSE(ac_chest);
		}
		
		// Separate from the chain above, so silver and gold also reach their combo counters here.
		// coin, coinfive and cointen add 1, 3 and 5 points, each doubled while isdouble.
		if(other.gameObject.name.Equals("coin"))
		{
			coin_combo++;
			cpi.normalcount++;
			cumulative++;
			if(double_count > 1)
			{
				cumulative++;
			}
			MainGame.mg.mp.playSE(ac_effect);
		}
		else if(other.gameObject.name.Equals("coinfive"))
		{
			coin_combo++;
			cpi.normalcount++;
			cumulative+=3;
			if(double_count > 1)
			{
				cumulative+=3;
			}
			MainGame.mg.mp.playSE(ac_effect);
		}
		else if(other.gameObject.name.Equals("cointen"))
		{
			coin_combo++;
			cpi.normalcount++;
			cumulative+=5;
			if(double_count > 1)
			{
				cumulative+=5;
			}
			MainGame.mg.mp.playSE(ac_effect);
		}
		else if(other.gameObject.name.Equals("sliver"))
		{
			sliver_combo++;
			cpi.slivercount++;
		}
		else if(other.gameObject.name.Equals("gold"))
		{
			gold_combo++;
			cpi.goldcount++;
		}
		else if(other.gameObject.name.Equals("coinability0"))
		{
			cpi.addAbility(0);
			MainGame.mg.mp.playSE(ac_effect);
		}
		else if(other.gameObject.name.Equals("coinability1"))
		{
			cpi.addAbility(1);
			MainGame.mg.mp.playSE(ac_effect);
		}
		else if(other.gameObject.name.Equals("coinability2"))
		{
			cpi.addAbility(2);
			MainGame.mg.mp.playSE(ac_effect);
		}

		// Money is credited a second time while doubling.
		cpi.addMoney(other.gameObject);

		if(double_count > 1)
		{
			cpi.addMoney(other.gameObject);
		}

		// Only coin-tagged objects restart the combo window and are destroyed; anything else stays
		// in the hole.
		if(other.gameObject.tag.Equals("coin"))
		{
			//---to do with combo
			combostart	= true;
			combotime	= SetCombotime;

		}
		else
		{
			return;
		}		

		Destroy(other.gameObject);

		pos = other.gameObject.transform.position;
	}

	void	downChestReward(int count,int	index)
	{
		// index 0 to 4 selects chest_coin, chest_sliver, chest_gold, chest_coin5 or chest_coin10
		// with its matching coin object; count multiplies that amount.
		switch(index)
		{
			case 0:
				MainGame.mg.downGold(SetData.sd.chest_coin * count,MainGame.mg.coin[0]);
				break;
				
			case 1:
				MainGame.mg.downGold(SetData.sd.chest_sliver * count,MainGame.mg.sliver);
				break;
				
			case 2:
				MainGame.mg.downGold(SetData.sd.chest_gold * count,MainGame.mg.gold);
				break;
				

			case 3:
				MainGame.mg.downGold(SetData.sd.chest_coin5 * count,MainGame.mg.coin[1]);
				break;
				
			case 4:
				MainGame.mg.downGold(SetData.sd.chest_coin10 * count,MainGame.mg.coin[2]);
				break;
		}
	}
}
