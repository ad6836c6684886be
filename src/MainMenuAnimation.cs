using UnityEngine;
using System.Collections.Generic;

public class MainMenuAnimation : MonoBehaviour {
	 Vector3 windPosition = new Vector3();
	public MainMenuBallon balon;
	public GameObject targetButton ;
	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so passing the list's count lets
	/// every entry be picked.
	/// </summary>
	List< float> ballonAttackForces = new List<float>(new float[]{3.2f,2.4f,4.6f,4.9f,5.8f,6.6f,2.0f});
	List< float> buttonAttackForces = new List<float>(new float[]{1.2f,1.4f,2.6f,3.9f,1.8f,0.6f,1.0f});
	List< float> attackTimes = new List<float>(new float[]{1.0f,1.4f});

	public bool pokeStatus;
	MenuRandomPointsController randomController;
	
    public void ballonIsCame() {

        balon.borders.SetActiveRecursively(true);
			windPosition = targetButton.transform.position;
	
		windPosition.z = transform.position.z;
			Vector3 direction = Vector3.Normalize(windPosition - transform.position);
			float pushForce = -6000f;
		// Multiplying the one-off impulse by Time.deltaTime makes its size depend on the frame
		// rate. The negative factor pushes away from the button.
		transform.rigidbody.AddForce(direction*pushForce* Time.deltaTime);
			poke();
    }
	void Update() {
		
	}
	void poke() {
		if(pokeStatus){
			transform.rigidbody.AddForce(Vector3.Normalize(new Vector3(targetButton.transform.position.x, targetButton.transform.position.y,transform.position.z) - transform.position) * ballonAttackForces[Random.Range(0,ballonAttackForces.Count)] , ForceMode.Acceleration);
			
		} 
			// Reschedules itself even while pokeStatus is false, so the loop keeps running once
			// started. The delay is 1.0 or 1.4.
			Invoke("poke",attackTimes[Random.Range(0,attackTimes.Count)]);
	}

	void OnCollisionEnter (Collision c){
		if(c.transform.name == "PButton"){
			
		}
	}
}
