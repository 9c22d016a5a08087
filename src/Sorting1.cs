using UnityEngine;

public class Sorting1 : MonoBehaviour {


	public int sortingOrder;
	// Use this for initialization
	void Start () 
	{
		// This needs a ParticleSystem on the object. The order is applied once, at Start.
		GetComponent<ParticleSystem>().renderer.sortingOrder = sortingOrder;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
