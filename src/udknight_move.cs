/*
 * Drives a boss enemy once stage 2 is reached: it chases the hero GameObject found by name, pauses
 * at random, makes melee attacks, takes hits, dies and respawns. Everything runs through frame
 * counters: stop_time for pauses, attack_count for attacks, damage_count after being hit and
 * dead_count for the death sequence. It reads and writes the static state of PlayerMoveScript or
 * PlayerMoveScript_female, chosen by GameInfo.char_sel, and GameInfo's stage and score. The boss's
 * own power is static, as is stage_loading, which OnGUI reads to show a loading label.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterController))]
public class udknight_move : MonoBehaviour {

	public Transform target;
	public float speed = 2.0f;
	public float rotatationSpeed = 200.0f;
	private float curSpeed;
	public GUIStyle labelStyle;
	public bool stop;
	public int stop_time;
	private Vector3 moveDirection = Vector3.zero;
	public float gravity;
	public int damage_count;
	public int attack_count;
	public bool barb_attacking;
	public int dead_count;
	public ParticleEmitter sparkEmitter2;
	public AudioClip hitSound2;
	public AudioClip roarSound2;
	public AudioClip attackSound;	
	/// <summary>
	/// Set true when the boss's death sequence ends; the next Update at stage 2 or later clears it.
	/// </summary>
	public static bool stage_loading;

	static public int power = 100;
	static public int health = 100;

	void OnGUI()
	{
		if ( stage_loading )
		{
			int width = Screen.width;
			int height = Screen.height;
			
			GUI.Label( new Rect( width-400, height-75, width, height/3 ), "Now loading next stage...",labelStyle);
		}

	}

	// Update is called once per frame
	void Update () 
	{

		Vector3 distance = new Vector3();
		
		// Before stage 2 the boss is parked at y = -100 every frame and nothing else runs.
		if (  GameInfo.stage < 2 )
		{
			Vector3 temp_position = transform.position;
			
			temp_position.y = -100;
			transform.position = temp_position;

			return;
		}
		
		// Read before this frame's attack, so the stage-advance check further down sees the hero's
		// power from before that hit.
		int temp_power = 0;
		if ( GameInfo.char_sel == 0 )
			temp_power = PlayerMoveScript.power;
		else 
			temp_power = PlayerMoveScript_female.power;
		
		stage_loading = false; 
		GameObject target_obj = null;
		if ( GameInfo.char_sel == 0 )
			target_obj = GameObject.Find("adventurer");
		else 
			target_obj = GameObject.Find("femaleWarrior");
		target = target_obj.transform;

		distance = transform.position - target.position;
		
		// Random.Range(0,1000) > 996 means 997 to 999, a 3-in-1000 chance per moving frame; a hero
		// with zero power always triggers it. The pause lasts 40 to 119 frames.
		if ( temp_power == 0 || ( Random.Range(0,1000) > 996 && stop == false ) )
		{
			stop = true;
			stop_time = Random.Range(0,80) + 40;
			animation.CrossFade("idle");
		}
		
		if ( dead_count == 0 && attack_count == 0 )
		{
			if ( stop_time > 0 )
			{
				stop_time--;
				animation.CrossFade("idle");
			}
			else
			{
				animation.CrossFade("run");
				stop=false;
			}
		}
			
		// Each of these two rolls passes 69% of the time (31 to 99); the first turns by up to ±2 ×
		// rotatationSpeed degrees per second, the second overrides it by facing the hero on the
		// horizontal plane.
		if ( power >= 0 && Random.Range(0,100) > 30 && distance.magnitude > 2.0f && stop == false && barb_attacking == false )
		{
			float random_direction = Random.Range(-20f, 20f) / 10.0f * rotatationSpeed;
			transform.Rotate(0, random_direction * Time.deltaTime, 0);
		}
		
		if ( power >= 0 && Random.Range(0,100) > 30 && distance.magnitude > 2.0f && stop == false && barb_attacking == false )
		{
			Vector3 temp_pos = target_obj.transform.position;
			temp_pos.y = transform.position.y;
			
			transform.LookAt(temp_pos);			
		}
	
		// Between about 0.33 and 1.67 units per second.
		curSpeed =  1.0f + Random.Range(-2f, 2f) / 3.0f;

		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		Vector3 forward = transform.TransformDirection(Vector3.forward);

		if ( dead_count == 0 && stop == false && attack_count == 0)
			controller.SimpleMove(forward * curSpeed);
		
		// An attack can start once the previous countdown has fallen to 50 or less; damage lands
		// at once, 15 to 24 power, unless the hero is protecting.
		if ( dead_count == 0 && attack_count <= 50 && distance.magnitude < 1.5f )
		{
			attack_count = 100;

			if ( Random.Range(0,10) > 5 )
				animation.CrossFade("attack1");
			else animation.CrossFade("attack2");
			
			animation.wrapMode = WrapMode.Once;

			if ( GameInfo.char_sel == 0 )
			{
				if ( PlayerMoveScript.protecting == false )
				{
					PlayerMoveScript.power -= 15 + Random.Range(0,10);
					PlayerMoveScript.damage = 10;
				}
			}
			else
			{
				if ( PlayerMoveScript_female.protecting == false )
				{
					PlayerMoveScript_female.power -= 15 + Random.Range(0,10);
					PlayerMoveScript_female.damage = 10;
				}
			}	

			barb_attacking = true;
		}
		
		if ( dead_count == 0 && attack_count > 0 )
		{
			// Being decremented in the same frame it is set, the counter reaches 80 on the
			// twenty-first frame of the attack, when the sound plays.
			attack_count--;
	
			if ( attack_count == 80 )
			{
				audio.clip = attackSound;
				audio.Play();
			}

			// Reaching zero unlocks movement, since SimpleMove above needs attack_count == 0.
			if ( attack_count == 0 )
			{
				animation.CrossFade("run");
				barb_attacking = false;

			}
		}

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
		
		// && binds tighter than ||, so being within 2 units of the hero's fire position hits the
		// boss on its own, even mid-attack, though not while dying.
		if (Random.Range(0,100) > 50 && dead_count == 0 && attack_count <= 50 && temp_attacking != false && temp_obstacle != false && distance.magnitude < 1.5f || dead_count == 0 && fire_distance.magnitude < 2.0f)
		{
			// Starts a counter that climbs by one each frame afterwards; at 60 the boss faces the
			// hero and taunts.
			damage_count = 1;

			audio.clip = hitSound2;
			audio.Play();
			
			sparkEmitter2.emit = true;

			// Hit reactions and the 10 points only happen while power is above zero.
			if ( power > 0 )
			{
				if ( Random.Range(0,10) > 5 )
					animation.CrossFade("hit2");
				else animation.CrossFade("hit1");	
				
				animation.wrapMode = WrapMode.Once;
				GameInfo.score += 10;
			}
			
			// Either way, Random.Range(0,10) > 5 gives a 4-in-10 chance of losing one power.
			if ( GameInfo.char_sel == 0 )
			{
				if ( Random.Range(0,10) > 5 )
					power--;	
			}
			else 
			{
				
				if ( Random.Range(0,10) > 5 )
					power--;
			}
			
			// Fire closeness costs 2 minus the distance, truncated: at 0.5 units, 100 - 1.5 = 98.5
			// becomes 98.
			if ( fire_distance.magnitude < 2.0f )
				power = (int)(power - (2 - fire_distance.magnitude));
			
			if ( power < 0 )
				power = 0;
		}
		else
		{
			if ( damage_count <= 10 )
				sparkEmitter2.emit = false;
		}

		if ( damage_count == 60 )
		{
			Vector3 temp_pos = target_obj.transform.position;
			temp_pos.y = transform.position.y;
			
			transform.LookAt(temp_pos);

			animation.CrossFade("taunt");			
		}

		if ( damage_count > 0 )
			damage_count++;
		
		// Zero power starts a death countdown of up to 500 frames.
		if ( power == 0 && dead_count == 0 )
		{
			sparkEmitter2.emit = false;
			animation.CrossFade("die");
			animation.wrapMode = WrapMode.Once;

			dead_count = 500;
		}		

		if ( dead_count > 0 )
		{
			attack_count = 0;
			dead_count--;
			
			
			// Ends early if the die clip stops playing before the countdown runs out.
			if ( dead_count == 0 || !animation.IsPlaying( "die" ) )
			{
				dead_count = 0;
				audio.clip = roarSound2;
				audio.Play();

				// Respawns at a fixed point with full power; the hero gains 10 health, capped at
				// 100.
				transform.position = new Vector3(9,0.1f,7);

				sparkEmitter2.emit = false;

				damage_count = 0;
				power = 100;
				
				GameInfo.score += 1500;
			
				if ( GameInfo.char_sel == 0 )
				{
					PlayerMoveScript.health += 10;
					
					if ( PlayerMoveScript.health > 100 )
						PlayerMoveScript.health = 100;
				}
				else
				{
					PlayerMoveScript_female.health += 10;
					
					if ( PlayerMoveScript_female.health > 100 )
						PlayerMoveScript_female.health = 100;
				}
				
				animation.CrossFade("run");

				stage_loading = true;

				// Only a hero with power left on stage 2 moves on; otherwise the score is saved to
				// PlayerPrefs as hi_score if it is a new best and EndingScene loads.
				if ( temp_power > 0 && GameInfo.stage == 2 )
				 	GameInfo.NextStage();
				else 
				{
					if ( GameInfo.score > GameInfo.hi_score )
					{
						GameInfo.hi_score = GameInfo.score;
						PlayerPrefs.SetInt("hi_score",GameInfo.hi_score);
					}
					
					Application.LoadLevel("EndingScene");
				}
			}


		}
	}
}
