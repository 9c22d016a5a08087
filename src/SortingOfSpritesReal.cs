using UnityEngine;

public class SortingOfSpritesReal : MonoBehaviour {

	public int sortingOrder;
	// Use this for initialization
	void Start () 
	{
		// This needs a tk2dSprite on the same object. The order is applied once, at Start.
		GetComponent<tk2dSprite>().renderer.sortingOrder = sortingOrder;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
