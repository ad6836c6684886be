/*
 * When ExplotionEffect is called, hides sparks and wicks, then plays the dynamite's explosion.
 */
using UnityEngine;

public class DynamiteAnimationController : MonoBehaviour {
	public DynamiteController objectController;
	public void ExplotionEffect(){
		objectController.HideSparks();
		objectController.DynamiteExplotion();
	}
}
