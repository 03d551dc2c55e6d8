using UnityEngine;

class StoreTrigger : MonoBehaviour {

	/// <summary>
	/// 0 selects the left effect and 1 the right. Other values find no effect object.
	/// </summary>
	public int	index;
	private	GameObject	gb_effect;

	//Start is called just before any of the Update methods is called the first time.
	void Start()
	{
		if(index == 0)
		{
			gb_effect = GameObject.Find("holein_l");
		}
		else if(index == 1)
		{
			gb_effect = GameObject.Find("holein_r");
		}
		gb_effect.SetActiveRecursively(false);

		//---set the object disable, because when start level ,it will enter the trigger and add a star
		this.gameObject.SetActiveRecursively(false);
	}

	//Sent when another object enters a trigger collider attached to this object.
	void	OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag.Equals("coin"))
		{
			// Credits the store bar for this side, then destroys the coin.
			MainGame.mg.addStoreBarry(index,1);

			gb_effect.SetActiveRecursively(true);
			Animation	a = gb_effect.GetComponent<Animation>();
			a.Play();
			Destroy(other.gameObject);
		}
	}
}
