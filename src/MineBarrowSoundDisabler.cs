/*
 * Silences the mine-cart sound when an object named "sounddisabler" enters, clearing its status
 * flag and stopping the audio source.
 */
using UnityEngine;

public class MineBarrowSoundDisabler : MonoBehaviour
{
	public SoundManager soundManager;

    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.gameObject.name == "sounddisabler")
        {
            soundManager.mineBorrowSoundStatus = false;
            soundManager.mineBorrowSound.Stop();
        }
    }

}
