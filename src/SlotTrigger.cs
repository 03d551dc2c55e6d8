/*
 * Each coin-tagged object entering adds one slot count and replays the flash effect; the coin
 * itself is left in place.
 */
using UnityEngine;

public class SlotTrigger : MonoBehaviour {

	public	AudioClip	ac_effect;
	public	GameObject	gb_effect;

	void	OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("coin"))
		{
			CPlayerInfo.getInstance().addSlotCount(1);
			gb_effect.SetActiveRecursively(true);
			gb_effect.animation.PlayQueued("flash2_anime");
		}
	}
}
