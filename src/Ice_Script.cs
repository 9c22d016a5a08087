/*
 * Melts ice on its first contact with a Fire-tagged object by starting Ice_Animation once, then
 * destroys the object in the first frame that clip stops playing.
 */
using UnityEngine;

public class Ice_Script : MonoBehaviour {
	
	private bool isMelting;
	private tk2dSpriteAnimator animator;
	private tk2dSpriteAnimationClip clip;
	// Use this for initialization
	void Start () {
		isMelting = false;
		animator = gameObject.GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isMelting){
			clip = animator.CurrentClip;
			if(!animator.IsPlaying(clip))
				Destroy(this.gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collision){
			
		if(collision.transform.tag.Equals("Fire") && isMelting==false){
			isMelting = true;
			if(animator)
				animator.Play("Ice_Animation");
		}
	}
}
