/*
 * Places the object once at Start, either at a screen corner or beside a target object, using the
 * size of its box collider. Start reads the screen size and collider size and turns the collider
 * into a trigger. It keeps the object's screen-space depth and then dispatches on objectPosition.
 * Corner placements map a screen corner back to world space at that depth and shift the object
 * inward by half the collider plus fixed world-unit margins. RIGHT_SIDE and ABOVE_SIDE wait one
 * second, then place the object against targetObject. LEFT_SIDE and BELOW_SIDE have no branch and
 * only log.
 */
using UnityEngine;

public class PlaceObject : MonoBehaviour
{
	public OBJECT_POSITION objectPosition = OBJECT_POSITION.BOTTOM_LEFT;
	private Vector3 position;
	private float screenWidth;
	private float screenHeight;
	/// <summary>
	/// These come from the collider's own size field, so the transform's scale is not applied.
	/// </summary>
	private float colliderXSize;
	private float colliderYSize;
	
	public GameObject targetObject;
	Vector3 targetPosition ;
	
	public enum OBJECT_POSITION {
		BOTTOM_LEFT=1,
		BOTTOM_RIGHT=2,
		TOP_LEFT=3,
		TOP_RIGHT=4,
		RIGHT_SIDE=5,
		LEFT_SIDE=6,
		BELOW_SIDE=7,
		ABOVE_SIDE=8,
		ALittleBOTTOMROGHT=9,
		BottomFORBACKButton=10,
		TopFORBACKButton=11
			}
	
	void Start () 
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		// BoxCollider2D is checked first, so if both collider types are present the 2D size is
		// used. With neither, Start returns before any placement happens.
		if (this.GetComponent<BoxCollider2D>() != null) {
			colliderXSize = this.GetComponent<BoxCollider2D>().size.x;
			colliderYSize = this.GetComponent<BoxCollider2D>().size.y;
			this.GetComponent<BoxCollider2D>().isTrigger = true;
		} else if (this.GetComponent<BoxCollider>() != null) {
			colliderXSize = this.GetComponent<BoxCollider>().size.x;
			colliderYSize = this.GetComponent<BoxCollider>().size.y;
			this.GetComponent<BoxCollider>().isTrigger = true;
		} else {
			Debug.Log("no collider attached in " + transform.name);
			return;
		}
		
		// Only the z of this screen point is used later. It is the depth that makes
		// ScreenToWorldPoint land in the object's own plane.
		position = Camera .main.WorldToScreenPoint(this.transform.position);
		
		if (objectPosition == OBJECT_POSITION.BOTTOM_LEFT) {
			placeAtBottomLeft();
		}
		else if (objectPosition == OBJECT_POSITION.BOTTOM_RIGHT) {
			placeAtBottomRight();
		}
		else if (objectPosition == OBJECT_POSITION.TOP_LEFT) {
			placeAtTopLeft();
		}
		else if (objectPosition == OBJECT_POSITION.TOP_RIGHT) {
			placeAtTopRight();
		}
		else if (objectPosition == OBJECT_POSITION.RIGHT_SIDE) {
			placeAtRightSide();
		}
		else if (objectPosition == OBJECT_POSITION.ABOVE_SIDE) {
			placeAtAboveSide();
		}
		else if (objectPosition == OBJECT_POSITION.ALittleBOTTOMROGHT) {
			placeAtAboveSideALittle();
		}
		else if (objectPosition == OBJECT_POSITION.BottomFORBACKButton) {
			placeAtAboveSideALittleForBAckButton();
		}
		else if (objectPosition == OBJECT_POSITION.TopFORBACKButton) {
			placeAtAboveSideALittleForBAckButtonButForNewPurposes();
		}
		else {
			Debug.Log("specify position for " + transform.name);
		}
	}
	
	void placeAtTopLeft()
	{
		// Each corner method works in two steps: it puts the pivot on the corner, then shifts it
		// by half the collider so the collider's edge sits at the corner, plus a margin. For
		// bottom left with corner (-10,-5) and a 2x4 collider: x = -10+1+1 = -8, y = -5+2+19 = 16.
		this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0,screenHeight,position.z));
		this.transform.position = new Vector3((this.transform.position.x + (colliderXSize / 2)) + 2, (this.transform.position.y - (colliderYSize / 2)) - 1,this.transform.position.z);
	}
	
	void placeAtTopRight()
	{
		this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,screenHeight,position.z));
		this.transform.position = new Vector3((this.transform.position.x - (colliderXSize / 2)) - 2, (this.transform.position.y - (colliderYSize / 2)) - 2,this.transform.position.z);
	}
	
	void placeAtBottomLeft()
	{
		this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0,0,position.z));
		this.transform.position = new Vector3((this.transform.position.x + (colliderXSize / 2)) + 1, (this.transform.position.y + (colliderYSize / 2)) + 19,this.transform.position.z);
	}
	
	void placeAtBottomRight()
	{
		this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,0,position.z));
		this.transform.position = new Vector3((this.transform.position.x - (colliderXSize / 2)) - 10, (this.transform.position.y + (colliderYSize / 2)) + 1,this.transform.position.z);
	}
	
	void placeAtAboveSideALittle()
	{
		// ALittleBOTTOMROGHT uses the same bottom-right corner as BOTTOM_RIGHT, only with margins
		// of 9.6 and 0.7 instead of 10 and 1.
		this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,0,position.z));
		this.transform.position = new Vector3((this.transform.position.x - (colliderXSize / 2)) - 9.6f, (this.transform.position.y + (colliderYSize / 2)) + 0.7f,this.transform.position.z);
	}
	
	void placeAtAboveSideALittleForBAckButton()
	{
		// BottomFORBACKButton also starts from the bottom-right corner, shifted 34.5 left and 2
		// up.
		this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,0,position.z));
		this.transform.position = new Vector3((this.transform.position.x - (colliderXSize / 2)) - 34.5f, (this.transform.position.y + (colliderYSize / 2)) + 2,this.transform.position.z);
	}
	
	void placeAtAboveSideALittleForBAckButtonButForNewPurposes()
	{
		// TopFORBACKButton starts from the top-left corner like TOP_LEFT, but goes 2 units down
		// instead of 1.
		this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0,screenHeight,position.z));
		this.transform.position = new Vector3((this.transform.position.x + (colliderXSize / 2)) + 2, (this.transform.position.y - (colliderYSize / 2)) - 2,this.transform.position.z);
	}
	
	void placeAtRightSide()
	{
		if (targetObject != null) {
			// Invoke looks up the method by its string name, so renaming placeAtRightSide_Late
			// stops the call without any compile error. The target's position and collider are
			// read only when the delay ends.
			Invoke ("placeAtRightSide_Late", 1.0f);
		} else {
			Debug.Log("specify target object for " + transform.name);
		}
	}
	
	void placeAtRightSide_Late()
	{
		// Both sizes default to 0, so a target without a box collider is treated as a point at its
		// pivot.
		float targetColliderXSize = 0, targetColliderYSize = 0;
		
		if (targetObject.GetComponent<BoxCollider2D>() != null) {
			targetColliderXSize = targetObject.GetComponent<BoxCollider2D>().size.x;
			targetColliderYSize = targetObject.GetComponent<BoxCollider2D>().size.y;
		} else if (targetObject.GetComponent<BoxCollider>() != null) {
			targetColliderXSize = targetObject.GetComponent<BoxCollider>().size.x;
			targetColliderYSize = targetObject.GetComponent<BoxCollider>().size.y;
		} else {
			Debug.Log("target object of " + transform.name + "Dont have collider");
		}
		
		// Puts the two colliders edge to edge along x. With the target at x=3, target width 4 and
		// own width 2: x = 3+2+1 = 6. y copies the target, and z is forced to 0.
		targetPosition = new Vector3(targetObject.transform.position.x + ((targetColliderXSize) / 2) + ((colliderXSize) / 2)  , targetObject.transform.position.y, 0);
		
		this.transform.position = targetPosition;
	}
	
	void placeAtAboveSide()
	{
		if (targetObject != null) {
			Invoke ("placeAtAboveSide_Late", 1.0f);
		} else {
			Debug.Log("specify target object for " + transform.name);
		}
	}
	
	void placeAtAboveSide_Late()
	{
		float targetColliderXSize = 0, targetColliderYSize = 0;
		
		if (targetObject.GetComponent<BoxCollider2D>() != null) {
			targetColliderXSize = targetObject.GetComponent<BoxCollider2D>().size.x;
			targetColliderYSize = targetObject.GetComponent<BoxCollider2D>().size.y;
		} else if (targetObject.GetComponent<BoxCollider>() != null) {
			targetColliderXSize = targetObject.GetComponent<BoxCollider>().size.x;
			targetColliderYSize = targetObject.GetComponent<BoxCollider>().size.y;
		} else {
			Debug.Log("target object of " + transform.name + "Dont have collider");
		}
		
		// Stacks the two colliders edge to edge along y. Target y=1, target height 2 and own
		// height 4 gives y = 1+1+2 = 4; x copies the target and z becomes 0.
		targetPosition = new Vector3(targetObject.transform.position.x , targetObject.transform.position.y + ((targetColliderYSize) / 2) + ((colliderYSize) / 2)  ,0);
		
		this.transform.position = targetPosition;
	}
}
