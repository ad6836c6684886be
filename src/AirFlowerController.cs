/*
 * Fires wind bullets from a tk2d-animated flower. Each time the sprite switches to frame id 12
 * while isActive is set, a bullet prefab loaded from Resources spawns 0.09 seconds later at
 * bulletSource's local position. It is then told to travel toward windTarget with this component's
 * speed and strength.
 */
using UnityEngine;

public class AirFlowerController : MonoBehaviour {
	public enum windMode { Up, Down, Custom}
	public GameObject windTarget ;
	public GameObject bulletSource;
	public GameObject forceTarget;
	tk2dSprite sprite;
	GameObject bullet;

	public bool isActive = true;
	public float speed = 2.0f;
	public float spaceTime = 10.5f;
	float count;
	public float strength = 1;
	public Vector3 windDirecton;
	public AirFlowerController.windMode wMode;


	/// <summary>
	/// Only windTarget is null-checked, so bulletSource and forceTarget must be assigned whenever
	/// windTarget is, or drawing throws.
	/// </summary>
	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		if(windTarget != null){
			Gizmos.DrawSphere(windTarget.transform.position,1);
			Gizmos.DrawSphere(bulletSource.transform.position,1);
			Gizmos.DrawLine(windTarget.transform.position,bulletSource.transform.position);

			Gizmos.color = Color.blue;
			Gizmos.DrawSphere(forceTarget.transform.position,1);
		}
	}

	void OnTriggerExit( Collider other) {
		if(other.collider.transform.name == "baloon_top"){ // balon carptı
			other.collider.transform.SendMessage("ForceWindChangeToDefault");
		}
	}
	void Start () {


		sprite = transform.GetComponent<tk2dSprite>();
		sprite.SpriteChanged += spriteChangeTrigger;
	}

	void spriteChangeTrigger (tk2dBaseSprite spr ) {
		if(sprite.spriteId == 12 && isActive) {
			// Invoke takes the method by name, so renaming spawn silently stops firing.
			Invoke("spawn",0.09f);
		}
	}

	void spawn () {
			// wind out
			bullet = Instantiate(Resources.Load("AirBullet")) as GameObject;
			// The bullet is parented to this flower, so bulletSource's local position is applied
			// in this flower's space. Only the latest bullet stays referenced in the field.
			bullet.transform.parent = transform;
			bullet.transform.localPosition = bulletSource.transform.localPosition;
			bullet.transform.localEulerAngles = new Vector3(270,0,0);
			bullet.GetComponent<AirFlowerControllerBulletPrefab>().setActived(windTarget,speed,strength);
	}
}
