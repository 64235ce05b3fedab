/*
 * Acts as a one-time pickup: when the player comes within 1.5 units and GameInfo.has_scroll is
 * false, it sets the flag, plays a sound and starts a 300-frame countdown. The scroll object is
 * hidden underground partway through that countdown.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class blue_scroll : MonoBehaviour {
	public float speed = 3.0F;
	public float rotatationSpeed = 200;
	private float curSpeed;

	private Vector3 moveDirection = Vector3.zero;
	public float gravity;
	
	public AudioClip scrollSound;
	public int scroll_count = 0;
	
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
		
		if((scroll_count==0&&!GameInfo.has_scroll)&&dist.magnitude < 1.5)
		{
			// The nonzero count, together with has_scroll, blocks a second pickup.
			scroll_count = 300;
			GameInfo.has_scroll = true;
			
			audio.clip = scrollSound;
			audio.Play();
		}
		
		if(GameInfo.has_scroll && scroll_count>0){
			scroll_count--;
			
			// Hiding happens 20 frames after pickup, and the object is looked up by name rather
			// than through this transform.
			if(scroll_count==280)
			{
				GameObject scroll;
			
				scroll = GameObject.Find("Scroll_Blue");
				
				Vector3 hiddenPos = scroll.transform.position;
				hiddenPos.y = -100;
				scroll.transform.position = hiddenPos;
			}
		}
	}
}
