/*
 * Registers the first started instance as Self, hides all tran objects, then can reveal chosen
 * entries or toggle a button's collider and sprite.
 */
using UnityEngine;

public class GameState : MonoBehaviour {

	public Transform[] tran;
	
	private static GameState gamest=null;
	
	public static GameState Self{
		get{return gamest;}
	}
	
	private void Start(){
		// Later instances leave Self unchanged but still hide their objects.
		if(gamest==null){
			gamest=this;
		}
		Hide();
	}
	public void Hide(){
		foreach (Transform t in tran){
			t.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Needs at least five tran entries; index 1 stays hidden.
	/// </summary>
	public void Showtishi(){
		tran[0].gameObject.SetActiveRecursively(true);
		tran[2].gameObject.SetActiveRecursively(true);
		tran[3].gameObject.SetActiveRecursively(true);
		tran[4].gameObject.SetActiveRecursively(true);
	}

	private void Shezhibutt_sfclick(byte buttindex,bool isclick){
		// The entry needs a Collider and a Background child with a UISlicedSprite.
		Collider butt=tran[buttindex].GetComponent<Collider>();
		UISlicedSprite background=tran[buttindex].FindChild("Background").GetComponent<UISlicedSprite>();
		if(isclick){
			butt.enabled=true;
			background.spriteName="butt";
		}else{
			butt.enabled=false;
			background.spriteName="onbutt";
		}	
	}
	
	
	

}
