/*
 * Keeps a custom collider aligned with an animated tk2d ivy sprite. Each time the sprite changes,
 * the collider's local position is set to a fixed height chosen by the current sprite id.
 */
using UnityEngine;
public class LiveIvyController : MonoBehaviour {
	tk2dSprite sprite;
	public Transform customCollider;
	void Start () {
		
			sprite = transform.GetComponent<tk2dSprite>();
			// Subscribing in Start means the collider first moves on the first sprite change, not
			// at startup.
			sprite.SpriteChanged += spriteChangeTrigger;
	}
	void spriteChangeTrigger (tk2dBaseSprite spr) {
		// Ids 0 to 9 each have a height, and any other id leaves the collider where it last was.
		// The x and z coordinates are reset to 0 on every match.
		switch (sprite.spriteId) {
			case 6:
			customCollider.collider.transform.localPosition = new Vector3(0,1.633117f,0);
			break;
			case 7:
			customCollider.collider.transform.localPosition = new Vector3(0,3.389237f,0);
			break;
			case 5:
			customCollider.collider.transform.localPosition = new Vector3(0,3.837184f,0);
			break;
			case 4:
			customCollider.collider.transform.localPosition = new Vector3(0, 4.667184f, 0);
			break;
			case 9:
			customCollider.collider.transform.localPosition = new Vector3(0, 5.25605f, 0);
			break;
			case 3:
			customCollider.collider.transform.localPosition = new Vector3(0, 5.484169f, 0);
			break;
			case 2:
			customCollider.collider.transform.localPosition = new Vector3(0, 5.597712f, 0);
			break;
			case 8:
			customCollider.collider.transform.localPosition = new Vector3(0, 4.423188f, 0);
			break;
			case 1:
			customCollider.collider.transform.localPosition = new Vector3(0,-0.03088594f,0);
			break;
			case 0:
			customCollider.collider.transform.localPosition = new Vector3(0, 1.142487f, 0);
			break;
			
		}
	}

	

}
