/*
 * Moves a wandering enemy near the selected player. It turns at random, sometimes faces the
 * player, and drains the player's power a little at close range. When hit by the attacking player
 * it sparks, then falls, then gets back up. dead_count drives the knockdown and recovery timeline,
 * and the blob projector's near clip plane is switched between 50 and 0.1 to match.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent( typeof( CharacterController ) )] 
public class muktar_move : MonoBehaviour
{
    public float speed = 3;
    public float rotatationSpeed = 200f;
    private float curSpeed;
    
    private Vector3 moveDirection = Vector3.zero;
    public float gravity;
    
    public bool	dead;
    
    public ParticleEmitter sparkEmitter;
    public int	dead_count;
    public AudioClip hitSound;
    public AudioClip roarSound;
    
    public GameObject blob;
    public Projector proj;

    void Update() 
    {
		Transform	target		= null;
		Vector3		dist_pos	= new Vector3();
		
		bool		attacking	= false;
		bool		moving		= false;

		//-- turn slowly
		if ( Random.Range( 0, 100 ) > 30 && ! dead )
		{
			float turn		= Random.Range( -20f, 20f ) / 10f * rotatationSpeed;
			transform.Rotate( 0, turn * Time.deltaTime, 0 );
		}

		GameObject	player			= null;
		if ( GameInfo.char_sel == 0 )
			player						= GameObject.Find( "adventurer" );
		else
			player						= GameObject.Find( "femaleWarrior" );

		target							= player.transform;

		//-- Look at the Player directly
		dist_pos						= transform.position - target.position;
		// Within 1.2 units, each frame has a 19% chance (81..99) to set damage 5 on an unprotected
		// player. That is followed by a further 9% chance (91..99) to remove 1 power.
		if ( ! dead && dist_pos.magnitude < 1.2f )
		{
			if ( GameInfo.char_sel == 0 )
			{
				if ( Random.Range( 0, 100 ) > 80 && ! PlayerMoveScript.protecting )
				{
					PlayerMoveScript.damage	= 5;
					if ( Random.Range( 0, 100 ) > 90 )
						PlayerMoveScript.power--;
				}
			}
			else
			{
				if ( Random.Range( 0, 100 ) > 80 && ! PlayerMoveScript_female.protecting )
				{
					PlayerMoveScript_female.damage	= 5;
					if ( Random.Range( 0, 100 ) > 90 )
						PlayerMoveScript_female.power--;
				}
			}
		}
			

		if ( Random.Range( 0, 100 ) > 98 && ! dead )
		{
			Vector3 Target = player.transform.position;
			Target.y = transform.position.y;
			transform.LookAt( Target );
		}

		// Speed is 0.5 + (-3..10)/6, which spans 0..about 2.17 units per second.
		float curSpeed = 0.5f + Random.Range( -3f, 10f ) / 6f;
		CharacterController controller = (CharacterController)GetComponent( typeof( CharacterController ) );
		Vector3 forward = transform.TransformDirection( Vector3.forward );
		if ( ! dead )
			controller.SimpleMove( forward * curSpeed ); // Moves the character controller.
			
		
		bool	attacking_bool;
		bool	obstacle;
		Vector3	fire_pos_now;
		
		attacking_bool							= false;
		obstacle								= false;
		
		if ( GameInfo.char_sel == 0 )
		{
			attacking_bool						= PlayerMoveScript.attacking;
			obstacle							= PlayerMoveScript.obstacle;
			fire_pos_now						= PlayerMoveScript.fire_pos_now;
		}
		else
		{
			attacking_bool						= PlayerMoveScript_female.attacking;
			obstacle							= PlayerMoveScript_female.obstacle;
			fire_pos_now						= PlayerMoveScript_female.fire_pos_now;
		}

		if ( attacking_bool && dist_pos.magnitude < 1.5f )
		{
			// On frames when it is hit, dead_count rises here and again below. So consecutive hits
			// check 1, 3, ..., 25 here, and the fall comes on the 13th straight hit frame.
			dead_count++;

			if ( dead_count == 1 )
			{
		  	    sparkEmitter.emit = true;

				audio.clip			= hitSound;
				audio.Play();
			}

			if ( dead_count == 25 )
			{
				audio.clip			= roarSound;
				audio.Play();
			
				animation.CrossFade( "fall" );
				dead				= true;
				
				proj				= (Projector)blob.GetComponent( typeof( Projector ) );
				// Set to 50 while the enemy is down, and reset to 0.1 when it recovers.
				proj.nearClipPlane		= 50;
			}
		}
		else
			sparkEmitter.emit	= false;
		
		if ( dead_count > 0 )
		{
			dead_count++;
			
			// After any hit the count keeps rising by one per frame. At 300 it resets, the enemy
			// stands up, and it picks run or walk at 50/50.
			if ( dead_count >= 300 )
			{
				dead_count		= 0;
				dead			= false;
				
				if ( Random.Range( 0, 100 ) > 50 )
					animation.CrossFade( "run" );
				else
					animation.CrossFade( "walk" );
				
				proj				= (Projector)blob.GetComponent( typeof( Projector ) );
				proj.nearClipPlane		= 0.1f;
			}
		}
	}
}
