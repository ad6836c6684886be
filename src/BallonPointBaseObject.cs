/*
 * Holds two public flags on a balloon point; both methods have empty bodies.
 */
using UnityEngine;

public class BallonPointBaseObject : MonoBehaviour
{

    public bool ballonIsComing = false;
    public bool ballonIsFlyed = false;
    public void spriteChange(string spriteName)
    {
    }
    public void ballonIsFlying()
    {
    }
}
