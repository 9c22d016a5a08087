using UnityEngine;

/// <summary>
/// The bomb prefab's script. While it is the bomb being placed it is drawn at half alpha when it lies
/// on another collider, so MainScript discards it on release. blast throws every rigidbody in range.
/// </summary>
public class Bomb_Script : MonoBehaviour {
	
	public float blastRadius = 12;
	public float blastForce = 60;
	private bool isCurrentBomb;
	
	void setIsCurrentBomb(bool state){
		isCurrentBomb = state;
		if(isCurrentBomb){
			checkForFreeSpot();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isCurrentBomb){
			checkForFreeSpot();
		}
	}
	
	void checkForFreeSpot(){
		bool onSomething = false;
		foreach(Collider other in Physics.OverlapSphere(transform.position, GetComponent<BoxCollider>().size.x / 2)){
			if(other.gameObject != gameObject){
				onSomething = true;
			}
		}
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		Color c = sprite.color;
		c.a = (onSomething)?0.5f:1.0f;
		sprite.color = c;
	}
	
	void blast(){
		foreach(Collider other in Physics.OverlapSphere(transform.position, blastRadius)){
			if(other.rigidbody){
				other.rigidbody.AddExplosionForce(blastForce, transform.position, blastRadius);
			}
		}
		SoundManager.instance.blastPlay();
		Destroy(gameObject);
	}
}
