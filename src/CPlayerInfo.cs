using UnityEngine;

/// <summary>
/// The player's data, read from PlayerPrefs on first use and written by save().
/// </summary>
public class CPlayerInfo {
	private static CPlayerInfo instance;
	private static int maxmoney=9999;
	private static int addmoneytime=60;
	
	public bool first;
	/// <summary>
	/// The table's prize objects, four floats each as MainGame.getExObjects gives them.
	/// </summary>
	public float[] data;
	public int money;
	public int showmoney;
	public int[] abiltiy_count=new int[3];
	/// <summary>
	/// 0 not earned, 1 newly earned, 2 earned and seen.
	/// </summary>
	public byte[][] achievement=new byte[][]{new byte[6],new byte[8],new byte[15]};
	public int normalcount;
	public int slivercount;
	public int goldcount;
	public int lightcount;
	public int slotcount;
	public int[] eventkind=new int[10];
	public int allcumulative;
	private int slowcount;
	
	public static CPlayerInfo getInstance(){
		if(instance==null){
			instance=new CPlayerInfo();
			instance.load();
		}
		return instance;
	}
	
	private void load(){
		// Nothing saved yet: a new player.
		if(!PlayerPrefs.HasKey("first")){
			first=true;
			money=300;
			return;
		}
		first=PlayerPrefs.GetInt("first")==1;
		money=PlayerPrefs.GetInt("money");
		float[] fs=PlayerPrefsX.GetFloatArray("data");
		if(fs.Length>0)
			data=fs;
		abiltiy_count=PlayerPrefsX.GetIntArray("ability",0,abiltiy_count.Length);
		for(int i=0;i<achievement.Length;i++){
			int[] a=PlayerPrefsX.GetIntArray("achievement"+i,0,achievement[i].Length);
			for(int j=0;j<achievement[i].Length;j++){
				achievement[i][j]=(byte)a[j];
			}
		}
		normalcount=PlayerPrefs.GetInt("normalcount");
		slivercount=PlayerPrefs.GetInt("slivercount");
		goldcount=PlayerPrefs.GetInt("goldcount");
		lightcount=PlayerPrefs.GetInt("lightcount");
		slotcount=PlayerPrefs.GetInt("slotcount");
		eventkind=PlayerPrefsX.GetIntArray("eventkind",0,eventkind.Length);
		allcumulative=PlayerPrefs.GetInt("allcumulative");
		slowcount=PlayerPrefs.GetInt("slowcount");
	}
	
	public void save(){
		PlayerPrefs.SetInt("first",first?1:0);
		PlayerPrefs.SetInt("money",money);
		// The table is read only while the game scene runs; elsewhere the kept data is written.
		if(Application.loadedLevelName=="CoinPush" && MainGame.mg!=null){
			data=MainGame.mg.getExObjects();
		}
		if(data!=null)
			PlayerPrefsX.SetFloatArray("data",data);
		else
			PlayerPrefs.DeleteKey("data");
		PlayerPrefsX.SetIntArray("ability",abiltiy_count);
		for(int i=0;i<achievement.Length;i++){
			int[] a=new int[achievement[i].Length];
			for(int j=0;j<a.Length;j++){
				a[j]=achievement[i][j];
			}
			PlayerPrefsX.SetIntArray("achievement"+i,a);
		}
		PlayerPrefs.SetInt("normalcount",normalcount);
		PlayerPrefs.SetInt("slivercount",slivercount);
		PlayerPrefs.SetInt("goldcount",goldcount);
		PlayerPrefs.SetInt("lightcount",lightcount);
		PlayerPrefs.SetInt("slotcount",slotcount);
		PlayerPrefsX.SetIntArray("eventkind",eventkind);
		PlayerPrefs.SetInt("allcumulative",allcumulative);
		PlayerPrefs.SetInt("slowcount",slowcount);
	}
	
	#region money
	public int getMoney(){
		return money;
	}
	
	public void setMoney(int money){
		this.money=money;
		if(this.money>maxmoney)
			this.money=maxmoney;
		if(this.money<0)
			this.money=0;
	}
	
	public void addMoney(int count){
		setMoney(money+count);
	}
	
	public void delMoney(int count){
		setMoney(money-count);
	}
	
	/// <summary>
	/// Pays a coin's worth by the object's name; prizes pay nothing.
	/// </summary>
	public void addMoney(GameObject gb){
		if(gb.name.Equals("coin")){
			addMoney(1);
		}else if(gb.name.Equals("coinfive")){
			addMoney(5);
		}else if(gb.name.Equals("cointen")){
			addMoney(10);
		}
	}
	
	public int getShowMoney(){
		return showmoney;
	}
	
	public void setShowMoney(){
		showmoney=money;
	}
	
	/// <summary>
	/// Seconds for one coin earned over time.
	/// </summary>
	public int getAddMoneyTime(){
		return addmoneytime;
	}
	#endregion
	
	#region ability
	public void addAbility(int index){
		if(abiltiy_count[index]<SetData.sd.ability_maxcount){
			abiltiy_count[index]++;
			MainGame.mg.playStar(index);
		}
		MainGame.mg.setAbilityButtonShow(index);
	}
	
	public void delAbility(int index){
		abiltiy_count[index]--;
		MainGame.mg.setAbilityButtonShow(index);
	}
	#endregion
	
	#region count
	/// <summary>
	/// Slot spins waiting.
	/// </summary>
	public int getSlowCount(){
		return slowcount;
	}
	
	/// <summary>
	/// Spins waiting stay within 0..maxslotcount; a spin used counts toward the slot achievement.
	/// </summary>
	public void addSlotCount(int count){
		slowcount+=count;
		if(slowcount>SetData.sd.maxslotcount)
			slowcount=SetData.sd.maxslotcount;
		if(slowcount<0)
			slowcount=0;
		if(count<0){
			slotcount-=count;
			checkArchievement();
		}
	}
	
	public void addEventCount(int index){
		eventkind[index]++;
		checkArchievement();
	}
	
	/// <summary>
	/// Kinds of event run at least once.
	/// </summary>
	public int getEventKindCount(){
		int count=0;
		for(int i=0;i<eventkind.Length;i++){
			if(eventkind[i]>0)
				count++;
		}
		return count;
	}
	
	public void addLightCount(int count){
		lightcount+=count;
		checkArchievement();
	}
	#endregion
	
	#region achievement
	/// <summary>
	/// Earns an achievement: not earned becomes new and its kind's popup shows. An earned one stays.
	/// </summary>
	public void openArchievement(int kind,int index){
		if(achievement[kind][index]==0){
			achievement[kind][index]=1;
			MainGame.mg.addShowMessage(kind);
		}
	}
	
	// The goals of kind 1, as the achievement screen shows them.
	private void checkArchievement(){
		if(slotcount>=50)
			openArchievement(1,0);
		if(getEventKindCount()>=10)
			openArchievement(1,1);
		if(eventkind[9]>=20)
			openArchievement(1,2);
		if(eventkind[5]>=30)
			openArchievement(1,3);
		if(eventkind[2]>=40)
			openArchievement(1,4);
		if(eventkind[6]>=30)
			openArchievement(1,5);
		if(lightcount>=1)
			openArchievement(1,6);
		if(lightcount>=500)
			openArchievement(1,7);
	}
	
	public void openAll(){
		setAllArchievement(1);
	}
	
	public void closeAll(){
		setAllArchievement(0);
	}
	
	private void setAllArchievement(byte value){
		for(int i=0;i<achievement.Length;i++){
			for(int j=0;j<achievement[i].Length;j++){
				achievement[i][j]=value;
			}
		}
	}
	
	/// <summary>
	/// The store barry event lasts longer.
	/// </summary>
	public bool isExStoreTime(){
		return achievement[1][3]>0;
	}
	
	/// <summary>
	/// The angel box event lasts longer.
	/// </summary>
	public bool isAngleBox(){
		return achievement[1][4]>0;
	}
	
	/// <summary>
	/// The shaking event lasts longer.
	/// </summary>
	public bool isVibrate(){
		return achievement[1][5]>0;
	}
	#endregion
}
