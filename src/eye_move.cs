/*
 * Moves an object in a loose circle: it yaws at a constant 30.2 degrees per second and moves
 * forward at a random 2..5 units per second chosen anew each frame. It then reports that speed and
 * the horizontal input axis to other components on the same object by message.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class eye_move : MonoBehaviour {
	public float speed = 2.0F;
	public float rotatationSpeed = 200;
	private float curSpeed;
	private Vector3 moveDirection = Vector3.zero;
	public float gravity;
	
	void  Update (){
		bool attacking = false;
		bool obstacle = false;
		
		float rot = 1 * 30.2f;
		
		transform.Rotate(0, rot * Time.deltaTime, 0);
		
		float randomSpeed = Random.Range(2.0F, 5.0F);
		
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		controller.SimpleMove(forward*randomSpeed);
		
		 
		// DontRequireReceiver keeps these calls from logging an error when no component on the
		// object defines the method.
		SendMessage ("SetCurrentSpeed", randomSpeed, SendMessageOptions.DontRequireReceiver);
		SendMessage ("SetCurrentLean", Input.GetAxis("Horizontal"), SendMessageOptions.DontRequireReceiver);
	}
}
