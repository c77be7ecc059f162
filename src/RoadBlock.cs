using UnityEngine;

/// <summary>
/// One roadblock of the pool that Car fills: Car sets its size, roadway (1..3) and isEnabled when it
/// places it, and reuses it once it is disabled again.
/// </summary>
public class RoadBlock : MonoBehaviour {
	public int size;
	public int roadway;
	public bool isEnabled = false;

	void Update () {
		if(!isEnabled){
			return;
		}
		// Like a traffic car, it leaves play once the player is more than 30 units past it, and
		// on a crash, when it is removed a second later.
		if(Car.currentPostion.z - gameObject.transform.position.z >30){
			DestroyRoadBlock();
		}
		else if(Car.isCrash){
			DestroyRoadBlock();
			Destroy(transform.gameObject,1);
		}
	}

	/// <summary>
	/// Takes the roadblock out of play: its colliders off, hidden unless the bike crashed, its
	/// scoring markers removed, and free for Car to place again.
	/// </summary>
	public void DestroyRoadBlock(){
		BoxCollider[] bcArr = transform.gameObject.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider bc in bcArr){
			bc.enabled = false;
		}
		if(!Car.isCrash){
			transform.renderer.enabled = false;
		}
		SmallCarCollider s = gameObject.GetComponentInChildren<SmallCarCollider>();
		if(s != null){
			s.isPerfectSmall = false;
			s.DestroyShownNumbers();
			s.levelTexture = null;
			s.zeroNomalTexture = null;
			s.threeNomalTexture = null;
			s.fiveNomalTexture = null;
			s.addBlueNomalTexture = null;
			s.addGreenNomalTexture = null;
		}
		isEnabled = false;
	}
}
