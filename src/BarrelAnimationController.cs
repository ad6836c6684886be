/*
 * When ExplotionEffect is called, hides the barrel's sparks and wick, then plays its explosion.
 */
using UnityEngine;

public class BarrelAnimationController : MonoBehaviour {
	public BarrelController objectController;
	public void ExplotionEffect(){
		print("spark");
		objectController.HideSparks();
		objectController.BarrelExplotion();
	}
}
