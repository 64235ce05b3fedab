/*
 * Moves a wandering soldier with random turns. It sometimes switches to a slow walk for a random
 * number of frames, then switches back to running.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent( typeof( CharacterController ) )] 
public class soldier_move : MonoBehaviour {
     
    // Speed in meters/second
    public float speed = 3;
    
    // Rotation in angle/second
    public float rotatationSpeed = 200f;
    
    public bool	stop;
    public int	stop_time;
    
    private float curSpeed;
    
    private Vector3 moveDirection = Vector3.zero;
    
    public float gravity;
    
    void Update() 
    {
		bool	attacking	= false;
		bool	moving		= false;
		
		// A 9% chance per frame (91..99), when not already stopped, to slow down for 120..299
		// frames.
		if ( Random.Range( 0, 100 ) > 90 && ! stop )
		{
			stop		= true;
			stop_time	= Random.Range( 0, 180 ) + 120;
			animation.CrossFade( "walk" );
		}
		
		
		float curSpeed = 2;
		if ( Random.Range( 0, 100 ) > 30 )
		{
			float turn		= Random.Range( -20f, 20f ) / 10f * rotatationSpeed;
			transform.Rotate( 0, turn * Time.deltaTime, 0 );
		}

		CharacterController controller = (CharacterController)GetComponent( typeof( CharacterController ) );
		Vector3 forward = transform.TransformDirection( Vector3.forward );
		
		// A stopped soldier still moves, but at 1 unit per second instead of 2.
		if ( stop )
			controller.SimpleMove( forward * 1 ); // Moves the character controller.
		else
			controller.SimpleMove( forward * curSpeed ); // Moves the character controller.
		
		// When the countdown reaches 0, the soldier returns to the run animation and clears stop.
		if ( stop_time > 0 )
		{
			stop_time--;
			if ( stop_time == 0 )
			{
				animation.CrossFade( "run" );
				stop		= false;
			}
		}
		
		// Passes the speed and the horizontal input to other components. No receiver is required.
		SendMessage( "SetCurrentSpeed", curSpeed, SendMessageOptions.DontRequireReceiver );
		SendMessage( "SetCurrentLean", Input.GetAxis( "Horizontal" ), SendMessageOptions.DontRequireReceiver );
	}
}
