/*
 * Holds tuning values in the static instance sd, set on Awake, and makes weighted random slot
 * picks. When isgold is set, Awake seeds the player's money, achievements, event counts and drop
 * counters from these fields; initmoney and maxmoney are then set to 300 whatever the inspector
 * held.
 */
using UnityEngine;

public class SetData : MonoBehaviour {
	public static SetData sd;
	public int percent=25;
	public int golddowncount=5;
	public int silverdowncount=5;
	public int chest_coin=5;
	public int chest_coin5=5;
	public int chest_coin10=5;
	public int chest_sliver=4;
	public int chest_gold=3;
	public int maxmoney=50;
	public float initpowerup=200f;
	public float initpowerfront=200f;
	public float firerange=150f;
	public float torque=-0.2f;
	
	public float doubletime=2f;
	public float pushfastspeed=1.5f;
	public float pushslowspeed=0.5f;
	public float pushtime=10;
	public int maxslotcount=10;
	public float pushspeed=1f;
	public int[] slotpercent_light = {15,45,45};
	public int[] slotkind_light = {4,5,6};
	public int[] ability_price={50,80,100};
	public GameObject[] gb_ability=new GameObject[3];
	public int ability_maxcount=3;
	public int cointoabilitycount=20;
	public int[] slotpercent=new int[10];
	public GameObject gb_down;
	public int lightshowcount=4;
	public int firelimit=5;
	public int turncount;
	public int initmoney=100;
	public int[] eventcount = new int[10];
	public bool isgold;
	public int downcoincount;
	public int downslivercount;
	public int downgoldcount;
	public bool open_achievement;
	public bool close_achievement;
	public int lightcount;
	public GameObject[] message=new GameObject[10];
	void Awake () {
		sd=this;
		if(isgold){
			CPlayerInfo.getInstance().setMoney(initmoney);
			if(open_achievement)
				CPlayerInfo.getInstance().openAll();
			if(close_achievement)
				CPlayerInfo.getInstance().closeAll();
			
			// The loop runs over eventkind's length, so eventcount must be at least that long or
			// the read goes out of range.
			for(int i=0;i<CPlayerInfo.getInstance().eventkind.Length;i++){
				CPlayerInfo.getInstance().eventkind[i]=eventcount[i];
			}
			CPlayerInfo.getInstance().normalcount=downcoincount;
			CPlayerInfo.getInstance().slivercount=downslivercount;
			CPlayerInfo.getInstance().goldcount=downgoldcount;
			CPlayerInfo.getInstance().lightcount=lightcount;
		}
		// This comes after setMoney, so the seed uses the inspector value and only later readers
		// see 300.
		initmoney=300;
		maxmoney=300;
	}
	
	/// <summary>
	/// Weighted pick over slotpercent. With weights {10,30,0,...} the sum is 40; r 0-9 returns 0, r
	/// 10-39 returns 1, and zero weights are never picked. If every weight is 0, r is 0, nothing
	/// matches and 0 is returned.
	/// </summary>
	public int getSlotValue(){
		int count=0;
		for(int i=0;i<slotpercent.Length;i++){
			count+=slotpercent[i];
		}
		int r=Random.Range(0,count);
		int amount=0;
		for(int i=0;i<slotpercent.Length;i++){
			if(r>=amount && r<amount+slotpercent[i]){
				return i;
			}
			amount+=slotpercent[i];
		}
		return 0;
	}
	public int getlightSlotCoinIndex(){
		return getSlotRandomRange(slotkind_light,slotpercent_light);
	}
	/// <summary>
	/// index is a position in slotkind_light, not the kind value it holds, so it selects
	/// gb_ability[0..2].
	/// </summary>
	public GameObject getlightSlotCoin(){
		int index=getlightSlotCoinIndex();
		if(index==-1)
			return null;
		return gb_ability[index];
	}
	

	/// <summary>
	/// Returns a position in the arrays, not a value from kind; kind only sets how many weights are
	/// read. With the default weights {15,45,45} the sum is 105: r 0-14 gives 0, 15-59 gives 1 and
	/// 60-104 gives 2. It returns -1 when no range matches, for example when all weights are 0.
	/// </summary>
	public int getSlotRandomRange(int[] kind,int[] percent){
		int count=0;
		for(int i=0;i<kind.Length;i++){
			count+=percent[i];
		}
		int r=Random.Range(0,count);
		int amount=0;
		for(int i=0;i<kind.Length;i++){
			if(r>=amount && r<amount+percent[i]){
				return i;
			}
			amount+=percent[i];
		}
		return -1;
	}
}
