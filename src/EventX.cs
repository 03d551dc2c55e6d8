/*
 * Shows one event message. Awake renames the object and raises MainGame's event flag, and initShow
 * records the event index and starts paintEventAnimation. exit hides TeldatiaAdWhirl, destroys the
 * object and clears the flag.
 */
using UnityEngine;
using System.Collections;


public class EventX : MonoBehaviour 
{
	public	int							index;
	public	bool						start;

	public	EventX()
	{

	}

	//Awake is called immediately after the script instance is being loaded/attached.
	//The order in which Start(), Awake() and OnEnable() are called is fixed and deterministic.
	void	Awake()
	{
		this.name					= "event";

		MainGame.mg.setIsEvent(true);	
	}

	public	void	initShow(int	index)
	{
		this.index					= index;

		CPlayerInfo.getInstance().addEventCount(index);

		showEvent(index);
	}

	public	void	exit()
	{
		Debug.Log("over");

		TeldatiaAdWhirl.setVisible(false);

		Destroy(this.gameObject);

		MainGame.mg.setIsEvent(false);
	}

	public	void	showEvent(int	index)
	{
		StartCoroutine(paintEventAnimation(index));
	}

	public	IEnumerator	paintEventAnimation(int index)
	{
		GameObject[]				message;
		Animation					an_show;
		AnimationState				as_show;

		message						= SetData.sd.message;

		an_show						= null;
		as_show						= null;
		if(as_show == null)
		{
			message[index].SetActiveRecursively(true);
			an_show					= message[index].GetComponent<Animation>();

			// Screen types 0 and 1 pick the two clip variants; any other value leaves as_show
			// null, so the wait below is skipped at once.
			switch(MainGame.getScreenType())
			{
				case 0:
					as_show			= an_show.PlayQueued("event_down") ;
					break;

				case 1:
					as_show			= an_show.PlayQueued("event_down_i") ;
					break;
			}
		}

		while(as_show != null)
		{
			yield return null;
		}

		// start turns true only after the message clip has finished and just before the message is
		// hidden.
		start						= true;

		message[index].SetActiveRecursively(false);
	}
}
