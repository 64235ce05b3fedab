/*
 * Each frame, snaps this object to the target's position and, if faceForward is set, matches its
 * forward direction.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
	public Transform targetTransform = null;
	public bool faceForward = false;
	Transform thisTransform = null;
	
	void Start()
	{
		thisTransform = transform;
	}
	
	void Update()
	{
		thisTransform.position = targetTransform.position;
		
		if (faceForward)
		{
			thisTransform.forward = targetTransform.forward;
		}
	}
}
