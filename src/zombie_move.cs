/*
 * Drives a zombie that wanders at random, sometimes turns to face the hero and deals small contact
 * damage through the hero's static fields. Hits from the hero's melee or fire position add to
 * dead_count, which counts contact frames across the zombie's life. At 25 it falls, scores nothing
 * more and has its blob projector's near clip plane moved; at 30000 it revives and runs again.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterController))]
public class zombie_move : MonoBehaviour {

	public float rotatationSpeed = 200.0f;
	private float curSpeed;
	private Vector3 moveDirection = Vector3.zero;
	public float gravity;
	public bool dead;
	public ParticleEmitter sparkEmitter;
	public int dead_count;
	public AudioClip hitSound;
	public AudioClip roarSound;
	public GameObject blob;

	
	void Update () 
	{
		Transform target = null;
		
		Vector3 distance = new Vector3();
		int temp_power = 0;
		
		if ( GameInfo.char_sel == 0 )
			temp_power = PlayerMoveScript.power;
		else 
			temp_power = PlayerMoveScript_female.power;
		
		// Passes 69% of the time (31 to 99), turning by up to ±2 × rotatationSpeed degrees per
		// second.
		if ( Random.Range(0,100) > 30 && dead == false )
		{
			float random_direction = Random.Range(-20f, 20f) / 10.0f * rotatationSpeed;
			transform.Rotate(0, random_direction * Time.deltaTime, 0);
		}
		
		GameObject target_obj = null;
		
		if ( GameInfo.char_sel == 0 )
			target_obj = GameObject.Find("adventurer");
		else 
			target_obj = GameObject.Find("femaleWarrior");
		
		target = target_obj.transform;
		distance = transform.position - target.position;
		
		bool temp_protecting = ( GameInfo.char_sel == 0 ) ? PlayerMoveScript.protecting : PlayerMoveScript_female.protecting;
		
		// Within 1.2 units an unprotected hero is damaged on 19% of frames (81 to 99), and within
		// those loses one power 9% of the time (91 to 99).
		if ( dead == false && distance.magnitude < 1.2f && Random.Range(0,100) > 80 && temp_protecting == false )
		{	
			if ( GameInfo.char_sel == 0 )
			{	
				PlayerMoveScript.damage = 5;
				
				if ( Random.Range(0,100) > 90 )
					PlayerMoveScript.power--;
			}
			else 
			{	
				PlayerMoveScript_female.damage = 5;
				
				if ( Random.Range(0,100) > 90 )
					PlayerMoveScript_female.power--;
			}	
		}
		
		// Only a roll of 99 passes, so the zombie faces the hero on about 1% of frames.
		if ( Random.Range(0,100) > 98 && dead == false )
		{
			Vector3 temp_pos = target_obj.transform.position;
			temp_pos.y = transform.position.y;
			
			transform.LookAt(temp_pos);
		}
	
		// Ranges from 0 (0.5 - 3/6) to about 2.17 (0.5 + 10/6).
		curSpeed =  0.5f + Random.Range(-3f, 10f) / 6.0f;

		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		Vector3 forward = transform.TransformDirection(Vector3.forward);

		if ( dead == false )
			controller.SimpleMove(forward * curSpeed);		
		
		// Recomputed after moving, so the hit test uses this frame's new position.
		distance = transform.position - target.position;

		bool temp_attacking = false;
		bool temp_obstacle = false;
		Vector3 temp_fire_pos_now = new Vector3();
		
		if ( GameInfo.char_sel == 0 )
		{
			temp_attacking = PlayerMoveScript.attacking;
			temp_obstacle = PlayerMoveScript.obstacle;
			temp_fire_pos_now = PlayerMoveScript.fire_pos_now;
		}
		else 
		{
			temp_attacking = PlayerMoveScript_female.attacking;
			temp_obstacle = PlayerMoveScript_female.obstacle;
			temp_fire_pos_now = PlayerMoveScript_female.fire_pos_now;
		}

		Vector3 fire_distance = transform.position - temp_fire_pos_now;
		
		// && binds tighter than ||, so fire within 2 units counts on its own while melee needs the
		// hero attacking within 1 unit.
		if ( temp_attacking != false && distance.magnitude < 1.0f || fire_distance.magnitude < 2.0f )
		{
			// Counts frames of contact, which need not be consecutive, and keeps counting after
			// death.
			dead_count++;
			
			if ( dead == false )
				sparkEmitter.emit = true;

			// The first contact frame of a life scores 300 and plays the hit sound.
			if ( dead_count == 1 )
			{
				GameInfo.score += 300;
				
				audio.clip = hitSound;
				audio.Play();
				
				sparkEmitter.emit = true;
			}
			
			// The 25th contact frame drops the zombie to y = 0, plays the fall clip and marks it
			// dead, which stops wandering, damage and movement.
			if ( dead_count == 25 )
			{	
				Vector3 temp_position = transform.position;
				temp_position.y = 0;
				transform.position = temp_position;
				
				audio.clip = roarSound;
				audio.Play();

				animation.CrossFade("zombie_hires@zombie stumble to the right and fall");
				dead = true;

				sparkEmitter.emit = false;

				Projector blob_projector = (Projector)blob.GetComponent(typeof(Projector));
				blob_projector.nearClipPlane = 50;
			}
			else if ( dead_count >= 30000 )
			{
				dead_count = 0;
				dead = false;
				
				animation.CrossFade("zombie_hires@zombie run - loop");
			}
		}
		else
			sparkEmitter.emit = false;
		}
	}
