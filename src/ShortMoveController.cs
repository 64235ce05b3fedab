/*
 * Waits moveDelay seconds, gives the rigidbody one instant velocity change of size velocity toward
 * the Player-tagged object, then destroys itself sustainTime seconds later. With no player found
 * it only waits and is destroyed.
 */
using UnityEngine;
using System.Collections;

//飛ばしてくるあいつをダッシュさせる君
[System.Serializable]
public class ShortMoveController : MonoBehaviour {

	//Public Properties
	public float velocity = 8.0f;
	public float moveDelay = 1.0f;
	public float sustainTime = 3.0f;
	
	//MonoBehaviour Methods
	IEnumerator Start() {
		//Initial Delay
		yield return new WaitForSeconds(moveDelay);
			
		{
			GameObject player = GameObject.FindWithTag("Player");
			if(player != null) {
				Vector3 direction = (player.transform.position - transform.position).normalized;
				rigidbody.AddForce(direction * velocity, ForceMode.VelocityChange);
			}
		}
		yield return new WaitForSeconds(sustainTime);
		
		Destroy(gameObject);
	}
}
