/*
 * Kills the balloon when this rope point hits an object on one of four hazard layers, while
 * gameController.gameStatus is true.
 */
using UnityEngine;

public class ropePointsDieFix : MonoBehaviour {
    public BallonTopController ballonTopController;
    public GameController gameController;
	void Start () {
        
	}

    void OnCollisionEnter(Collision collision)
    {
        // NameToLayer returns -1 for unknown names, and such a name matches no object.
        if (collision.gameObject.layer == LayerMask.NameToLayer("picklayer") || collision.gameObject.layer == LayerMask.NameToLayer("Pick") || collision.gameObject.layer == LayerMask.NameToLayer("killer") || collision.gameObject.layer == LayerMask.NameToLayer("killer_bee"))
        {
            if (gameController.gameStatus) ballonTopController.ballonDie();
        }
    }
}
