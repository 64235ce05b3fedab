/*
 * Runs a boss monster that stays hidden underground before stage 2 and, from stage 2 on, chases
 * and fights the player object picked by GameInfo.char_sel. Update works as a per-frame state
 * machine driven by four frame counters: stop_time (pause), attack_count (attack lock),
 * damage_count (frames since the last hit) and dead_count (death countdown). The static power
 * field is the boss's hit points. When it reaches zero, a death countdown ends in a respawn, a
 * score bonus and a player heal. After that the game either advances the stage or stores the high
 * score and loads the ending scene. OnGUI draws a loading label while the static stage_loading
 * flag is set.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class barbarian_move : MonoBehaviour {
	public Transform target;
	public float speed = 2.0F;
	public float rotatationSpeed = 200;
	private float curSpeed;
	public GUIStyle labelStyle;
	public bool stop = false;
	public int stop_time = 0;
	
	private Vector3 moveDirection = Vector3.zero;
	public float gravity;
	/// <summary>
	/// Static, so every instance shares one hit-point pool; it is reset to 100 only on respawn.
	/// </summary>
	public static int power = 100;
	public static int health = 100;
	public int damage_count = 0;
	public int attack_count = 0;
	public bool barb_attacking = false;
	public int dead_count = 0;
	
	public ParticleEmitter sparkEmitter2;
	public AudioClip hitSound2;
	public AudioClip roarSound2;
	public AudioClip attackSound;
	public static bool stage_loading = false;
	
	void OnGUI()
	{
	if(stage_loading)
		{
			int width = Screen.width;
			int height = Screen.height;
				
			GUI.Label(new Rect(width-400,height-75,width,height/3), "Now loading next stage...", labelStyle);
		}
	}	
	
	void  Update (){
		Vector3 dist;
		int char_power;
		
		if(GameInfo.stage<2)
		{	// 2단계 이상인 경우에만 보스 출현
			Vector3 hiddenPos = transform.position;
			// Moving to y = -100 takes the boss out of reach, and this repeats every frame while
			// the stage is below 2.
			hiddenPos.y = -100;
			transform.position = hiddenPos;
		}
		else
		{
		
			// PlayerMoveScript.cs에 power가 0이면(죽었으면..)
			if(GameInfo.char_sel==0) char_power = PlayerMoveScript.power;
			else char_power = PlayerMoveScript_female.power;
		
			// This is cleared at the start of every active frame, so the loading label only shows
			// between the respawn frame that sets it and the next Update.
			stage_loading = false;			
			
			GameObject player;
			
			if(GameInfo.char_sel==0) player = GameObject.Find("adventurer");
			else player = GameObject.Find("femaleWarrior");
		
			target = player.transform;
		
			dist = transform.position - target.position;
		
			// A dead player forces a pause. Otherwise Range(0,1000) yields 0..999, so only 998 or
			// 999 start one, a 2-in-1000 chance per frame. The pause then lasts 120..299 frames.
			if((char_power==0)||(Random.Range(0,1000)>997&&!stop)){
				stop = true;
				stop_time = Random.Range(0,180)+120;
				animation.CrossFade("idle");
			}	
		
			// The else belongs to the inner if, so nothing here runs while dying or mid-attack.
			if(dead_count==0&&attack_count==0)
			if(stop_time>0){
				stop_time--;
			
				animation.CrossFade("idle");
			}
			else
			{
				animation.CrossFade("run");
				stop=false;
			}
			
			if(power>=0&&Random.Range(0,100)>30&&dist.magnitude > 2.0&&!stop&&!barb_attacking){
				// Range(-20,20)/10 gives -2..2, and times 200 that is a jitter of up to 400
				// degrees per second. Each of these two blocks rolls separately, passing on
				// 31..99, about 69%. When both pass, the LookAt below overrides this turn.
				float rot = Random.Range(-20.0F,20.0F)/10 * rotatationSpeed;
				
				transform.Rotate(0, rot * Time.deltaTime, 0);
			}
			
			if(power>=0&&Random.Range(0,100)>30&&dist.magnitude > 2.0&&!stop&&!barb_attacking){
				Vector3 targetPosition = player.transform.position;
				targetPosition.y = transform.position.y;
				
				transform.LookAt(targetPosition);
			}
		
			// The speed multiplier falls between about 0.33 and 1.67. SimpleMove treats it as
			// units per second and adds gravity itself.
			float randomSpeed = 1 + ((Random.Range(-2.0F,2.0F))/3.0F);
		
			CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
			Vector3 forward = transform.TransformDirection(Vector3.forward);
		
			if(dead_count==0&&!stop&&attack_count==0)
		       		controller.SimpleMove(forward*randomSpeed);
			
			//attack here
			if(dead_count==0&&attack_count==0&&(dist.magnitude < 2.5)){
				// The attack locks the boss for 200 frames. Player damage is dealt once, here at
				// the start, and is 20..39 because the integer Range(0,20) returns 0..19.
				attack_count = 200;
				
				animation.CrossFade("attack1");
				animation.wrapMode = WrapMode.Once;
				
				if(GameInfo.char_sel==0)
				{
					if(PlayerMoveScript.protecting==false){
						PlayerMoveScript.power -= 20+Random.Range(0,20);
						PlayerMoveScript.damage = 10;
					}
				}
				else
				{
					if(PlayerMoveScript_female.protecting==false){
						PlayerMoveScript_female.power -= 20+Random.Range(0,20);
						PlayerMoveScript_female.damage = 10;
					}
				}
				barb_attacking = true;
			}
			
			if(dead_count==0&&attack_count>0)
			{
				attack_count--;
			
				// Counting down from 200, the value 180 is reached 20 frames into the attack, so
				// the sound lags the animation.
				if(attack_count==180)
				{
					audio.clip = attackSound;
					audio.Play();
				}
				
				if(attack_count==0) {
					animation.CrossFade("run");
					barb_attacking = false;
				}
			}
		
			//damaged here
			bool attacking=false;
			bool obstacle=false;
			Vector3 player_fire_pos = Vector3.zero;
			
			if(GameInfo.char_sel==0){
				attacking = PlayerMoveScript.attacking;
				obstacle = PlayerMoveScript.obstacle;
				player_fire_pos = PlayerMoveScript.fire_pos_now;	
			}
			else{
				attacking = PlayerMoveScript_female.attacking;
				obstacle = PlayerMoveScript_female.obstacle;
				player_fire_pos = PlayerMoveScript_female.fire_pos_now;
			}		
		
			// Being near the player's fire position hurts the boss whether or not the player is
			// swinging.
			Vector3 dist_Fire = transform.position - player_fire_pos;
		
				// && binds tighter than ||, so standing within 2 units of the fire position causes
				// damage even when the player is not attacking, though not while dying.
				if(dead_count==0&&attacking !=false && obstacle != false && dist.magnitude < 1.5
				   || dead_count==0&&dist_Fire.magnitude < 2.0)
				{
					damage_count = 1;
				
					audio.clip = hitSound2;
					audio.Play();
				
					sparkEmitter2.emit = true;
				
					if(power>0){
						animation.CrossFade("taunt");
						animation.wrapMode = WrapMode.Once;
				
						GameInfo.score+=10;
					}
				
					if(GameInfo.char_sel==0){
						// Both branches are identical: values 6..9 out of 0..9 give a 40% chance
						// to lose one point.
						if(Random.Range(0,10)>5)
							power -= 1;
					}
					else{
						if(Random.Range(0,10)>5)
							power -= 1;
					}
					
					// The closer the fire, the bigger the extra loss. At distance 0.5, 100 - 1.5 =
					// 98.5 truncates to 98.
					if(dist_Fire.magnitude < 2.0)
					power = (int)(power - (2-dist_Fire.magnitude));
				
					if(power < 0) power = 0;
				}
				else
				{
					// On hit-free frames the sparks are switched off only while damage_count is 10
					// or less. Each hit resets it to 1, and the line below increments it every
					// frame.
					if(damage_count<=10)
					{
						sparkEmitter2.emit = false;
					}
				}
			
			if(damage_count>0) damage_count ++;
			
			if(power==0&&dead_count==0)
			{
				sparkEmitter2.emit = false;
				animation.CrossFade("death");
				animation.wrapMode = WrapMode.Once;
				// The boss gets up to 500 frames to play its death clip.
				dead_count = 500;
			}
		
			if(dead_count>0)
			{
				attack_count=0;
				dead_count--;
			
				// The boss respawns when the countdown expires or as soon as the death clip stops
				// playing, whichever comes first.
				if(dead_count==0||animation.IsPlaying("death")==false)
				{
	        			dead_count = 0;
					audio.clip = roarSound2;
					audio.Play();
					// Respawn is at a fixed point with full power, and the player gains 10 health
					// capped at 100.
					transform.position = new Vector3(9,0.1F,7);
					sparkEmitter2.emit = false;
					damage_count = 0;
					power = 100;
					GameInfo.score+=1500;
				
					if(GameInfo.char_sel==0){
						PlayerMoveScript.health+=10;
						if(PlayerMoveScript.health>100) PlayerMoveScript.health=100;
					}
					else{
						PlayerMoveScript_female.health+=10;
						if(PlayerMoveScript_female.health>100) PlayerMoveScript_female.health=100;
					}
					
					animation.CrossFade("run");
					stage_loading = true;
				
					// char_power was read at the top of this frame. Only a living player at
					// exactly stage 2 advances; every other case saves a better score and ends the
					// game.
					if((char_power>0)&&GameInfo.stage==2)
					{
						GameInfo.NextStage();
					}
					else
					{
						if(GameInfo.score>GameInfo.hi_score)
						{
							GameInfo.hi_score = GameInfo.score;
							PlayerPrefs.SetInt("hi_score", GameInfo.hi_score);
						}
						Application.LoadLevel("EndingScene");
					}
				}
			}
		}
	}
}
