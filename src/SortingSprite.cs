using UnityEngine;

public class SortingSprite : MonoBehaviour {
	public int sortingOrder;
	// Use this for initialization
	void Start () 
	{
		// Despite the name, this reads the ParticleSystem renderer. The order is set once, at
		// Start.
		GetComponent<ParticleSystem>().renderer .sortingOrder = sortingOrder;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
