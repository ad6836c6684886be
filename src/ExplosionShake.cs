/*
 * Shakes the "Main Camera" found in Start. Shake stores the camera's pose and sets intensity to
 * 0.1. Each Update then jitters position and rotation around that pose and lowers intensity by
 * 0.005 until the pose is restored.
 */
using UnityEngine;



public class ExplosionShake : MonoBehaviour
{
	Vector3 originPosition;
	Quaternion originRotation;
	float shake_decay;
	float shake_intensity;
	
	public AudioSource AudioSource;
	public AudioClip Sound;
	public bool RevealStealth = false;
	GameObject camera;
	
	void Start()
	{
		camera=GameObject.Find("Main Camera").transform.gameObject;
		
	}
	
	public void Update()
	{
		if(shake_intensity > 0)
		{
			camera.transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			camera.transform.rotation = new Quaternion(
				originRotation.x + Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.y + Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.z + Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.w + Random.Range(-shake_intensity,shake_intensity)*.2f);
			// At 0.005 per frame, 0.1 runs out in about 20 frames, so the shake's length in
			// seconds depends on frame rate.
			shake_intensity -= shake_decay;
			// The last frame puts the camera back to its origin pose.
			if(shake_intensity <= 0){
				camera.transform.position = originPosition;
				camera.transform.rotation = originRotation;
			}
		}
	}
	
	public void Shake()
	{

		originPosition = camera.transform.position;
		originRotation = camera.transform.rotation;
		shake_intensity = .1f;
		shake_decay = 0.005f;
	}
}
