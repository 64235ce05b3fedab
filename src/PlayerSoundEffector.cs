/*
 * Plays the coin or damage clip as a one-shot on this object's AudioSource; the amount argument
 * does not change the sound.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSoundEffector : MonoBehaviour {
	
	//Public Properties
    public AudioClip coinSE;
    public AudioClip damageSE;
	
	//Public Methods
    public void CatchCoin(int amount){
        GetComponent<AudioSource>().PlayOneShot(coinSE);
    }
	public void ApplyDamage(int amount){
        GetComponent<AudioSource>().PlayOneShot(damageSE);
    }
}
