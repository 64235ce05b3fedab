/*
 * Drives a boss enemy once per frame. On stages 1 and 2 it is parked below the level; later it
 * finds the selected player and chases it. It also pauses at random to roar and launch a flame,
 * strikes in melee, and takes damage from the player's attack or the player's fire. Once its power
 * runs out it plays a death animation, respawns, and then advances the stage or ends the game.
 * State is shared through static fields of GameInfo, PlayerMoveScript and PlayerMoveScript_female,
 * and through this class's own statics. The counters below count frames, not seconds.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent( typeof( CharacterController ) )] 
public class lizardman_move : MonoBehaviour
{
    
    // The target marker.
    public Transform target;
     
    // Speed in meters/second
    public float speed = 3;
    
    // Rotation in angle/second
    public float rotatationSpeed = 200f;
    
    private float curSpeed;
    
    // GUI properties
    public GUIStyle labelStyle;
    
    /// <summary>
    /// While stop is true the lizardman neither moves nor turns. stop_time counts that pause down
    /// in frames.
    /// </summary>
    public bool	stop;
    public int	stop_time;
    
    /// <summary>
    /// Static, so every instance shares these values. power is the lizardman's hit points, kept in
    /// 0..100, and reaching 0 starts the death sequence. health drops by 10 on each flame launch.
    /// </summary>
    static public int power = 100;
    static public int health = 100;
    
    private Vector3 moveDirection = Vector3.zero;
    
    public float gravity;
    
    /// <summary>
    /// Set to 1 on a hit and then raised every frame. The not-hit branch switches sparks off only
    /// while this is 10 or less.
    /// </summary>
    public int	damage_count;
    
    /// <summary>
    /// Frames left in a melee attack, starting at 200. While it is nonzero, walking and the stop
    /// countdown are skipped.
    /// </summary>
    public int attack_count;
    public bool barb_attacking;
    /// <summary>
    /// Distance to the player, refreshed every frame past stage 2.
    /// </summary>
    static public float dist = 100;
    
    /// <summary>
    /// Frames left in the death animation, starting at 250. Reaching 0 triggers the respawn.
    /// </summary>
    public int	dead_count;
    
    public ParticleEmitter sparkEmitter2;
    
    public AudioClip hitSound2;
    public AudioClip roarSound2;
    public AudioClip attackSound;
	
	
	/// <summary>
	/// Taken from GameInfo when the component is created. It is cleared each frame past stage 2 and
	/// set again on respawn, so OnGUI shows the message.
	/// </summary>
	public	bool	stage_loading = GameInfo.stage_loading;
		
	
  /// <summary>
  /// fire_pos is the launch point at height 2.5, and fire_forward is the vector from it to the
  /// player. fire_count is the number of frames since launch.
  /// </summary>
  public bool fire_on;
  public Vector3 fire_pos;
  public Vector3 fire_forward;
  /// <summary>
  /// Static current flame position, updated while the flame flies.
  /// </summary>
  static public Vector3 fire_pos_now;
  public int fire_count;
// GUI Method - show the loading message.
	void OnGUI() 
    {
		if ( stage_loading )
		{
			int 		x = Screen.width;
			int 		y = Screen.height;
			// Anchored 400 px from the right edge and 75 px from the bottom. For example, on
			// 1920x1080 the label starts at (1520, 1005).
			GUI.Label(new Rect(x-400, y-75, x, y/3), "Now loading next stage...", labelStyle);
		}
		
	}
	
// Main method - call the character controller.
    void Update() 
    {
		Vector3	dist_vec = new Vector3();
		
		// On stages up to 2 the lizardman is held at y = -100 and everything else is skipped.
		if ( GameInfo.stage <= 2 )
		{
			dist_vec				= transform.position;
			dist_vec.y				= -100;
			transform.position		= dist_vec;
		}
		else
		{
			GameObject	player;
			int	 char_power;
			
			stage_loading			= false;
			player	= null;
			
			// A char_sel of 0 means the adventurer and any other value the female warrior. The
			// same test picks which static script is read and written throughout.
			if ( GameInfo.char_sel == 0 )
				player							= GameObject.Find( "adventurer" );
			else
				player							= GameObject.Find( "femaleWarrior" );
			
			dist_vec						= transform.position - player.transform.position;
			dist	= dist_vec.magnitude;

			char_power = 0;
			if ( GameInfo.char_sel == 0 )
				char_power		= PlayerMoveScript.power;
			else
				char_power		= PlayerMoveScript_female.power;
			
			// The lizardman stops whenever the player's power is 0. Otherwise it stops with a
			// 2-in-1000 chance per frame if not already stopped: Range(0,1000) gives 0..999, so
			// only 998 or 999 pass.
			if ( char_power == 0 || ( Random.Range( 0, 1000 ) > 997 && ! stop ) )
			{
				stop				= true;
				// The pause lasts 60..119 frames.
				stop_time			= Random.Range( 0, 60 ) + 60;
				animation.CrossFade( "Roar" );
				
				
				// A flame launches only if none is in flight, and each launch costs 10 health.
				if ( ! fire_on )
				{
					fire_pos		= transform.position;
					fire_pos.y		= 2.5f;
					fire_forward	= ( player.transform.position - fire_pos );
					fire_on			= true;
					
					health			-= 10;
				}
			}
			
			// The Fire2_Liz object is the flame. It is either moved along fire_forward or parked
			// at y = -100.
			GameObject	lfire						= GameObject.Find( "Fire2_Liz" );
		
		    float speed1							= Time.deltaTime * 100;
		    
		    if ( fire_on && dead_count == 0 && attack_count == 0 )
		    {
				// At fire_count 100 the flame sits at fire_pos + 3 × fire_forward, three times the
				// launch distance. The next frame (count 101) ends the flight.
				lfire.transform.position			= fire_pos + ( fire_forward * fire_count * 0.03f );
		    	fire_pos_now						= lfire.transform.position;
				fire_count++;
		    	if ( fire_count > 100 )
		    	{
		    		fire_count						= 0;
		    		fire_on							= false;
		    	}
					
				// While the flame is within 2.5 units of an unprotected player, the player loses 1
				// power every frame.
				if ( ( player.transform.position - fire_pos_now ).magnitude < 2.5f )
				{
					if ( GameInfo.char_sel == 0 )
					{
						if ( ! PlayerMoveScript.protecting )
						{
							PlayerMoveScript.power--;
							PlayerMoveScript.damage	= 10;
						}
					}
					else
					{
						if ( ! PlayerMoveScript_female.protecting )
						{
							PlayerMoveScript_female.power--;
							PlayerMoveScript_female.damage	= 10;
						}
					}
				}
    		}
    		else
    		{
    			Vector3	lfire_pos	= lfire.transform.position;
    			lfire_pos.y		= -100;
    			lfire.transform.position					= lfire_pos;
    		}
			
			// While stop_time runs, each frame has a 4% chance (96..99) to regain one power,
			// capped at 100. The roar plays as the countdown hits zero. stop is cleared on a later
			// frame, once stop_time is already 0.
			if ( dead_count == 0 && attack_count == 0 )
			{
				if ( stop_time > 0 )
				{
					stop_time--;
					if ( Random.Range( 0, 100 ) > 95 )
					{
						power++;
						if ( power > 100 ) power	= 100;
					}
					if ( stop_time == 0 )
					{
						animation.CrossFade( "Roar" );
					}
				}
				else
				{
					if ( GameInfo.stage == 1 )
						animation.CrossFade( "run" );
					else
						animation.CrossFade( "walk" );
					
					stop				= false;
				}
			}
			
			// The random turn is -2..2 times rotatationSpeed degrees per second. The turn and the
			// face-the-player check below are rolled separately, each at 69% (31..99), and a
			// LookAt overrides any turn. Both need power ≥ 0, a distance above 2, and no stop or
			// attack.
			if ( power >= 0 && Random.Range( 0, 100 ) > 30 && dist_vec.magnitude > 2 && ! stop && ! barb_attacking )
			{
				//-- turn slowly
				float turn		= Random.Range( -20f, 20f ) / 10f * rotatationSpeed;
				
				transform.Rotate( 0, turn * Time.deltaTime, 0 );
			}
			
			if ( power >= 0 && Random.Range( 0, 100 ) > 30 && dist_vec.magnitude > 2 && ! stop && ! barb_attacking )
			{
				//-- Look at the Player directly
				Vector3 Target = player.transform.position;
				Target.y = transform.position.y;
				transform.LookAt( Target );
			}
			
			
			// Random speed of 1..3 units per second, rolled anew each frame. SimpleMove also
			// applies gravity.
			float curSpeed = 2f + Random.Range( -2f, 2f ) / 2f;
			CharacterController controller = (CharacterController)GetComponent( typeof( CharacterController ) );
			Vector3 forward = transform.TransformDirection( Vector3.forward );

			if ( dead_count == 0 && ! stop && attack_count == 0 )
				controller.SimpleMove( forward * curSpeed ); // Moves the character controller.
			
			// Within 2.5 units there is a 49% chance per frame (51..99) to strike. An unprotected
			// player loses 20..39 power, because the integer Range excludes its upper bound.
			if ( ! stop && Random.Range( 0, 100 ) > 50 && dead_count == 0 && attack_count == 0 && dist_vec.magnitude < 2.5 )
			{
				attack_count		= 200;
				animation.CrossFade( "Attack1" );
				animation.wrapMode	= WrapMode.Once;
				if ( GameInfo.char_sel == 0 )
				{
					if ( ! PlayerMoveScript.protecting )
					{
						PlayerMoveScript.power	-= ( 20 + Random.Range( 0, 20 ) );
						PlayerMoveScript.damage	= 10;
					}
				}
				else
				{
					if ( ! PlayerMoveScript_female.protecting )
					{
						PlayerMoveScript_female.power	-= ( 20 + Random.Range( 0, 20 ) );
						PlayerMoveScript_female.damage	= 10;
					}
				}
				barb_attacking		= true;
				
			}
			
			if ( dead_count == 0 && attack_count > 0 )
			{
				attack_count--;
				
				// The attack sound plays 20 frames into the attack, when the count reaches 180.
				if ( attack_count == 200 - 20 )
				{
					audio.clip		= attackSound;
					audio.Play();
				}
				
				if ( attack_count == 0 )
				{
					if ( GameInfo.stage == 1 )
						animation.CrossFade( "run" );
					else
						animation.CrossFade( "walk" );
						
					barb_attacking		= false;
				}
			}
			
			bool	attacking;
			bool	obstacle;
			Vector3	player_fire_pos;
			
			attacking				= false;
			obstacle				= false;
			
			if ( GameInfo.char_sel == 0 )
			{
				attacking				= PlayerMoveScript.attacking;
				obstacle				= PlayerMoveScript.obstacle;
				player_fire_pos			= PlayerMoveScript.fire_pos_now;
			}
			else
			{
				attacking				= PlayerMoveScript_female.attacking;
				obstacle				= PlayerMoveScript_female.obstacle;
				player_fire_pos			= PlayerMoveScript_female.fire_pos_now;
			}
			
			// Distance to the player's own flame. Closer than 2.5 counts as a hit.
			Vector3		dist_Fire = transform.position - player_fire_pos;
			
			// && binds tighter than ||. So this is a hit either when the player is attacking
			// within 2.5 units, or when the player's flame is within 2.5.
			if ( dead_count == 0 && ( attacking != false && dist_vec.magnitude < 2.5 || dist_Fire.magnitude < 2.5f ) )
			{
				damage_count		= 1;
				
				if ( dist_Fire.magnitude < 2.5f )
					Debug.Log( "dist_Fire.magnitude < 2.5" );
				
				audio.clip			= hitSound2;
				audio.Play();
				
				// Melee hits cut power on only 4% of frames, while flame hits cut it every frame.
				// The cut is player health / 30, truncated. For example, power 50 with health 100
				// gives 50 - 3.33 = 46.67, which becomes 46. A flame closer than 2 removes another
				// 2 - distance. Score +60 only while power is above 0.
				if ( Random.Range( 0, 100 ) > 95 || dist_Fire.magnitude < 2.5f )
				{
					if ( power > 0 )
					{
						animation.CrossFade( "Beaten" );
						animation.wrapMode	= WrapMode.Once;
						GameInfo.score	+= 60;
					}
					
			  	    sparkEmitter2.emit = true;
					if ( GameInfo.char_sel == 0 )
			  	    	power			= ( int )( power - ( PlayerMoveScript.health / 30f ) );
			  	    else
			  	    	power			= ( int )( power - ( PlayerMoveScript_female.health / 30f ) );
					
					if ( dist_Fire.magnitude < 2 )
						power			= ( int )( power - ( 2 - dist_Fire.magnitude ) );
				}
				
				// Clamping to 0 lets the exact power == 0 test below start the death.
				if ( power < 0 ) power = 0;
			}
			else if ( damage_count <= 10 )
			{
				sparkEmitter2.emit		= false;
			}
			
			if ( damage_count > 0 ) damage_count++;
			
			// Death lasts 250 frames, during which movement, attacks and hits are skipped.
			if ( power == 0 && dead_count == 0 )
			{
				sparkEmitter2.emit	= false;
				animation.CrossFade( "Death" );
				animation.wrapMode	= WrapMode.Once;
			
				dead_count			= 250;
			}
			
			if ( dead_count > 0 )
			{
				dead_count--;
				if ( dead_count == 0 )
				{
					dead_count			= 0;
					
					audio.clip			= roarSound2;
					audio.Play();
			
					// Respawns at a fixed point with full power and adds 1500 score. It also gives
					// the player 10 health, capped at 100.
					transform.position = new Vector3(9f, 0.1f, 7f);
					sparkEmitter2.emit	= false;
				
					damage_count		= 0;
					power				= 100;
					GameInfo.score		+= 1500;
					
					if ( GameInfo.char_sel == 0 )
					{
						PlayerMoveScript.health += 10;
						if ( PlayerMoveScript.health > 100 ) PlayerMoveScript.health = 100;
					}
					else
					{
						PlayerMoveScript_female.health += 10;
						if ( PlayerMoveScript_female.health > 100 ) PlayerMoveScript_female.health = 100;
					}

    				if ( GameInfo.stage == 1 )
						animation.CrossFade( "run" );
					else
						animation.CrossFade( "walk" );
						
					stage_loading		= true;

			        // char_power was read earlier this frame. If the player still has power the
			        // game moves to the next stage. Otherwise a new high score is saved to
			        // PlayerPrefs and EndingScene is loaded.
			        if ( char_power > 0 )
			        {
			        	GameInfo.NextStage();
			        }
			        else
			        {
						if ( GameInfo.score > GameInfo.hi_score )
						{
							GameInfo.hi_score	= GameInfo.score;
							PlayerPrefs.SetInt( "hi_score", GameInfo.hi_score );
						}
						Application.LoadLevel( "EndingScene" );
					}
				}
			}
		}
	}
}
