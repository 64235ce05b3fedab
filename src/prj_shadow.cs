/*
 * Each frame, places this object 6 units above objectToFollow and points it straight down, with 90
 * degrees about x.
 */
using UnityEngine;

[System.Serializable]
public class prj_shadow : MonoBehaviour
{
	public Transform objectToFollow;
	public Vector3 offset;
	
	void Update()
	{
		offset.y			= 6;
		transform.position	= objectToFollow.position + offset;
		
		Quaternion temp		= Quaternion.identity;
		temp.eulerAngles	= new Vector3( 90, 0, 0 );
		transform.rotation	= temp;
	}
		
    			
}
