/*
 * Runs a regular monster with the same counter-driven per-frame logic as the boss, active in every
 * stage. Each frame it finds the selected player and decides pause or movement only while alive
 * and not attacking. It jitters, turns toward the player, moves, and attacks at close range with a
 * random roll. Damage it takes scales with the player's current health. After a 200-frame death
 * countdown it respawns in place at full power, rewards the player, and either advances from stage
 * 1 or records the high score, without loading a scene.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class beast_move : MonoBehaviour {
	public float speed = 3.0F;
	public float rotatationSpeed = 200;
	private float curSpeed;
	public GUIStyle labelStyle;
	public bool stop = false;
	public int stop_time = 0;

	private Vector3 moveDirection = Vector3.zero;
	public float gravity;
	public static int power = 100;
	public static int health = 100;
	public int damage_count = 0;
	public int attack_count = 0;
	public int dead_count = 0;
	
	public ParticleEmitter sparkEmitter2;
	public AudioClip hitSound;
	public AudioClip roarSound;
	public AudioClip attackSound;
	public AudioClip damageSound;
	
	/// <summary>
	/// This copies GameInfo.stage_loading once, at construction; afterwards the class only writes
	/// it.
	/// </summary>
	public bool stage_loading = GameInfo.stage_loading;
	
	void OnGUI()
	{
	}	
	
	void  Update (){
		Transform target=null;
		Vector3 dist = Vector3.zero;
		float target_dis = 100.0F;
		
		// The sparks are reset every frame, so they are visible only on frames where a hit turns
		// them back on below.
		sparkEmitter2.emit = false;
		
		GameObject player;
			
		if(GameInfo.char_sel==0) player = GameObject.Find("adventurer");
		else player = GameObject.Find("femaleWarrior");

		dist = transform.position - player.transform.position;
		target_dis = dist.magnitude;

		int char_power = 0;
		if(GameInfo.char_sel==0)
			char_power = PlayerMoveScript.power;
		else
			char_power = PlayerMoveScript_female.power;

		// Pauses last 60..149 frames. Range(0,1000) > 996 means a 3-in-1000 chance per frame. Roar
		// plays when a pause starts and again when it ends.
		if(power>0&&dead_count==0&&attack_count==0)
		{
			if(char_power==0||(Random.Range(0,1000)>996 && stop ==false)){
				stop = true;
				stop_time = Random.Range(0,90)+60;
			
				animation.CrossFade("Roar");
			}
		
			if(stop_time>0){
				stop_time--;
				if(stop_time==0)
					animation.CrossFade("Roar");
			}
			else
			{
				// The monster runs in stage 1 and walks in later stages.
				if(GameInfo.stage==1)
					animation.CrossFade("run");
				else
					animation.CrossFade("walk");
				
				stop=false;
			}
		
		}
			
			// The turn jitter passes about 69% of frames (31..99), while the LookAt below passes
			// only 29% (71..99), so heading wanders more than it tracks.
			if(stop ==false&&Random.Range(0,100)>30&&dead_count==0&&target_dis > 1.0){
				float rot = Random.Range(-20.0F,20.0F)/10 * rotatationSpeed;
				
				transform.Rotate(0, rot * Time.deltaTime, 0);
			}
			
			if(stop ==false&&Random.Range(0,100)>70&&dead_count==0&&dist.magnitude > 1.0){
				Vector3 targetPosition = player.transform.position;
				targetPosition.y = transform.position.y;
				
				transform.LookAt(targetPosition);
			}
		
			float randomSpeed = 1 + ((Random.Range(-2.0F,2.0F))/3.0F);
		
			CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
			Vector3 forward = transform.TransformDirection(Vector3.forward);
		
			if(dead_count==0&&!stop&&attack_count==0)
		       		controller.SimpleMove(forward*randomSpeed);
			
			//attack here
			if(stop ==false&&Random.Range(0,100)>50&&dead_count==0&&attack_count==0&&dist.magnitude < 2.5){
				audio.clip = attackSound;
				audio.Play();
				attack_count = 200;
				
				// The nested rolls give about 69% Attack1, 0.31 × 0.69 ≈ 21% Attack2, and about
				// 10% Attack3.
				if(Random.Range(0,100)>30)
					animation.CrossFade("Attack1");
				else
				if(Random.Range(0,100)>30)
					animation.CrossFade("Attack2");
				else
					animation.CrossFade("Attack3");
				
				if(GameInfo.char_sel==0)
				{
					PlayerMoveScript.power -= 10+Random.Range(0,10);
					PlayerMoveScript.damage = 15;
				}
				else
				{
					PlayerMoveScript_female.power -= 10+Random.Range(0,10);
					PlayerMoveScript_female.damage = 15;
				}
			}
			
			// Unlike the boss, the attack counter keeps running during death, and only the
			// animation reset waits for life.
			if(attack_count>0)
			{
				attack_count--;
				
				if(attack_count==0&&dead_count==0)
				{
					animation.CrossFade("run");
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
		
			Vector3 dist_Fire = transform.position - player_fire_pos;
		
			if(dist_Fire.magnitude < 2.0)
				Debug.Log("dist_Fire.magnitude < 2.0");
			
			// && groups first, so fire proximity alone triggers a hit on a living monster.
			if(Random.Range(0,100)>50&&power>0&&dead_count==0&&attacking !=false && obstacle != false && dist.magnitude < 2.0
			   || dead_count==0&&dist_Fire.magnitude < 2.0)
			{
				audio.clip = hitSound;
				audio.Play();
				
				damage_count = 1;
				
				sparkEmitter2.emit = true;
				
				if(power>0){
					animation.CrossFade("Beaten");
					animation.wrapMode = WrapMode.Once;
				
					GameInfo.score+=10;
				}
				
				// Loss per hit is player health / 50, then truncated. At health 100 the monster
				// loses 2. At health 30, 100 - 0.6 = 99.4 becomes 99.
				if(GameInfo.char_sel==0)
					power = (int)(power - (1*PlayerMoveScript.health/50.0F));
				else
					power = (int)(power - (1*PlayerMoveScript_female.health/50.0F));
				
				if(dist_Fire.magnitude < 2.0)
					power = (int)(power - (2-dist_Fire.magnitude));
				
				if(power < 0) power = 0;
			}
			else
			{
				if(damage_count<=10)
				{
					sparkEmitter2.emit = false;
				}
			}
			
			if(damage_count>0) damage_count ++;
			
			// Jump plays 59 frames after the most recent hit, since damage_count starts at 1 and
			// climbs once per frame.
			if(damage_count==60&&dead_count==0){
				animation.CrossFade("Jump");
			}
			
			if(power==0&&dead_count==0)
			{
				sparkEmitter2.emit = false;
				animation.CrossFade("Death");
				animation.wrapMode = WrapMode.Once;
				// The monster gets a fixed 200-frame death window, with no early exit on clip end.
				dead_count = 200;
			}
		
			if(dead_count>0)
			{
				dead_count--;
			
				// The monster respawns where it died, with full power, a score bonus and 10 player
				// health capped at 100.
				if(dead_count==0)
				{
					
					attack_count=0;
					audio.clip = roarSound;
					audio.Play();
					
					sparkEmitter2.emit = false;
					damage_count = 0;
					power = 100;
					GameInfo.score+=1500;
				
					if(GameInfo.char_sel==0)
					{
						PlayerMoveScript.health+=10;
						if(PlayerMoveScript.health>100) PlayerMoveScript.health=100;
					}
					else
					{
						PlayerMoveScript_female.health+=10;
						if(PlayerMoveScript_female.health>100) PlayerMoveScript_female.health=100;
					}
					
					if(GameInfo.stage==1)
						animation.CrossFade("run");
					else
						animation.CrossFade("walk");
					
				
					stage_loading = true;
					// Only a living player in stage 1 advances. Otherwise a higher score is saved
					// and play continues.
					if(char_power>0 && GameInfo.stage==1)
						GameInfo.NextStage();
					else if(GameInfo.score>GameInfo.hi_score)
					{
							GameInfo.hi_score = GameInfo.score;
							PlayerPrefs.SetInt("hi_score", GameInfo.hi_score);
					}
				
				}
			}
	}
}
