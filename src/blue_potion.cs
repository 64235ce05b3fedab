/*
 * Acts as a healing pickup: while the selected player is within 1 unit, player health rises by one
 * point per frame. Once health reaches 100, the potion drops to y = -5, out of reach, and plays
 * its sound.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class blue_potion : MonoBehaviour {
	public float speed = 3.0F;
	public float rotatationSpeed = 200;
	private float curSpeed;

	private Vector3 moveDirection = Vector3.zero;
	public float gravity;
	
	public AudioClip potionSound;
	
	void  Update (){
		Transform target=null;
		Vector3 dist = Vector3.zero;
		bool attacking = false;
		bool obstacle = false;
		
		GameObject player;
			
		if(GameInfo.char_sel==0) player = GameObject.Find("adventurer");
		else player = GameObject.Find("femaleWarrior");
		
		target = player.transform;
		dist = transform.position - target.position;
		
		if(dist.magnitude < 1.0)
		{
			if(GameInfo.char_sel==0){
				// There is no cap here. Health keeps climbing one per frame until the 100 check
				// hides the potion, so a player starting at 60 must stay about 40 frames.
				PlayerMoveScript.health++;
				if(PlayerMoveScript.health>=100){
					Vector3 hiddenPos = transform.position;
					hiddenPos.y = -5;
					transform.position = hiddenPos;
					
					audio.clip = potionSound;
					audio.Play();
				}
			}
			else{
				PlayerMoveScript_female.health++;
				if(PlayerMoveScript_female.health>=100)
				{
					Vector3 hiddenPos = transform.position;
					hiddenPos.y = -5;
					transform.position = hiddenPos;
					
					audio.clip = potionSound;
					audio.Play();
				}
			}
		}
	}
}
