/*
 * A potion that refills the selected player's power by 1 per frame while the player stands within
 * 1 unit of it. It is removed once power reaches 100.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent( typeof( CharacterController ) )] 
public class red_potion : MonoBehaviour
{
    // Speed in meters/second
    public float speed = 3;
    
    // Rotation in angle/second
    public float rotatationSpeed = 200f;
    
    private float curSpeed;
    
    private Vector3 moveDirection = Vector3.zero;
    
    public float gravity;
    
    public AudioClip potionSound;

    void Update() 
    {
		Transform	target		= null;
		Vector3		dist_pos	= new Vector3();
		
		bool		attacking	= false;
		bool		moving		= false;

		GameObject	player			= null;
		if ( GameInfo.char_sel == 0 )
			player						= GameObject.Find( "adventurer" );
		else
			player						= GameObject.Find( "femaleWarrior" );

		target							= player.transform;

		dist_pos						= transform.position - target.position;
		
		// The potion stays in place and keeps adding power until the count reaches 100, or already
		// exceeds it.
		if ( dist_pos.magnitude < 1.0f )
		{
			if ( GameInfo.char_sel == 0 )
			{
				PlayerMoveScript.power++;
				if ( PlayerMoveScript.power >= 100 )
				{
					// The potion is dropped to y = -5, out of reach, and potionSound plays.
					Vector3	potion_pos		= transform.position;
					potion_pos.y			= -5;
					transform.position		= potion_pos;
					audio.clip			= potionSound;
					audio.Play();
				}
			}
			else
			{
				PlayerMoveScript_female.power++;
				if ( PlayerMoveScript_female.power >= 100 )
				{
					Vector3	potion_pos		= transform.position;
					potion_pos.y			= -5;
					transform.position		= potion_pos;
					audio.clip			= potionSound;
					audio.Play();
				}
			}
		}
			
	}
}
