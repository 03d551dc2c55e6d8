/*
 * Passes pairs of active colliders to MainGame.setIgnoreCollision. setConnect sends false for
 * other against each collider in al and, through setConnectOther, against each collider in the
 * four connectal lists. setIgnoreAll sends true against the objects in MainGame.mg.temp.
 */
using UnityEngine;
using System.Collections;

public class ColideTrigger : MonoBehaviour {

	public	ArrayList[]		connectal = new ArrayList[4];
	public	GameObject[]	gb = new GameObject[4];

	public	ArrayList		al = new ArrayList();



	//--- to do with none collider connect
	void				setConnectOther(Collider	other)
	{

		for(int j = 0; j < connectal.Length; j++)
		{
			if(connectal[j] != null)
			{	
				for(int i = connectal[j].Count - 1; i >= 0; i--)
				{
					// The Unity object test skips entries that are null or destroyed; other itself
					// and inactive objects are also left alone.
					if((Collider)connectal[j][i])
					if(!other.Equals(connectal[j][i]))
					if(other.gameObject.active)
					if((connectal[j][i] as Collider).gameObject.active)
					{	
						MainGame.setIgnoreCollision(other.gameObject,(connectal[j][i] as Collider).gameObject,false);
					}
				}
			}
		}
	}

	public	void				setConnect(Collider	other)
	{
		//--- each collider
		for(int k = 0; k < al.Count; k++)
		{
			if((Collider)al[k])
			if(other != (al[k] as Collider))
			if(other.gameObject.active)
			if((al[k] as Collider).gameObject.active)
			{
				MainGame.setIgnoreCollision(other.gameObject,(al[k] as Collider).gameObject,false);
			}

			// Runs once per entry of al, so with an empty al the connectal lists are never
			// visited.
			setConnectOther(other);
		}
	}

	void				setIgnoreAll(Collider	other)
	{
		//--- global object
		for(int j = MainGame.mg.temp.Count - 1; j >= 0; j--)
		{
			GameObject	job;

			job = MainGame.mg.temp[j] as GameObject;
			if(job && other != job.collider && job.active && other.gameObject.active)
			{
				MainGame.setIgnoreCollision(other.gameObject,job,true);
			}
			else if(other.gameObject.active)
			{
				// Drops the entry when it is destroyed, inactive or other's own collider.
				MainGame.mg.temp.RemoveAt(j);
			}
		}
	}
}
