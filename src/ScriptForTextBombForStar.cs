/*
 * Copies parentOfThis's TextMesh text every frame. On enable, it places itself 0.4 right and 0.4
 * below that object's local position.
 */
using UnityEngine;

public class ScriptForTextBombForStar : MonoBehaviour 
{	public GameObject parentOfThis;
	void Update () 
	{
		gameObject.GetComponent<TextMesh>().text = parentOfThis.GetComponent<TextMesh>().text;
		
	}
	void OnEnable()
	{
		// Local positions give this offset only when both objects share a parent.
		gameObject.transform.localPosition = new Vector3(parentOfThis.
		                                                 gameObject.transform.localPosition.x+0.4f,
		                                                 parentOfThis.
		                                                 gameObject.transform.localPosition.y-0.4f,0);
	}
}
