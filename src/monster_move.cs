/*
 * Moves a zombie-like enemy toward the object named "adventurer" every frame, whichever character
 * is selected. It turns at random, sometimes faces the player, and moves at a random speed. It
 * falls while PlayerMoveScript.attack is set and runs again as soon as the flag clears, because
 * dead mirrors that flag every frame.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent( typeof( CharacterController ) )] 
public class monster_move : MonoBehaviour
{
    public Transform target;
    public float speed = 3;
    public float rotatationSpeed = 200f;
    private float curSpeed;
    
    private Vector3 moveDirection = Vector3.zero;
    
    public float gravity;
    
    public bool	dead;

    void Update() 
    {
		bool	attacking = false;
		bool	moving = false;
		Vector3	dist_pos = new Vector3();
		
		GameObject	player	= GameObject.Find( "adventurer" );
		
		target				= player.transform;

		//-- Look at the Player directly
		dist_pos						= transform.position - target.position;
		// There is a 69% chance (31..99) of a random turn of -2..2 times rotatationSpeed degrees
		// per second. This only happens when more than 1 unit away.
		if ( Random.Range( 0, 100 ) > 30 && ! dead && dist_pos.magnitude > 1 )
		{
			float turn		= Random.Range( -20f, 20f ) / 10f * rotatationSpeed;
			transform.Rotate( 0, turn * Time.deltaTime, 0 );
		}

		// Faces the player on only 1% of frames (a roll of 99).
		if ( Random.Range( 0, 100 ) > 98 && ! dead && dist_pos.magnitude > 1 )
		{
			Vector3 Target = player.transform.position;
			Target.y = transform.position.y;
			transform.LookAt( Target );
		}

		// Speed is 1 + (-3..10)/3, which spans 0..about 4.33 units per second.
		float curSpeed = 1f + Random.Range( -3f, 10f ) / 3f;
		CharacterController controller = (CharacterController)GetComponent( typeof( CharacterController ) );
		Vector3 forward = transform.TransformDirection( Vector3.forward );
		if ( ! dead )
			controller.SimpleMove( forward * curSpeed ); // Moves the character controller.

		if ( PlayerMoveScript.attack )
		{
			dead				= true;
			animation.CrossFade( "zombie_hires@zombie stumble to the right and fall" );
		}
		else
		{
			dead				= false;
			animation.CrossFade( "zombie_hires@zombie run - loop" );
		}

		// Passes the speed and the horizontal input to other components. No receiver is required.
		SendMessage( "SetCurrentSpeed", curSpeed, SendMessageOptions.DontRequireReceiver );
		SendMessage( "SetCurrentLean", Input.GetAxis( "Horizontal" ), SendMessageOptions.DontRequireReceiver );
	}
}
