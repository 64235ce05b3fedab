/*
 * Before each cull, gives the camera an oblique projection whose near clip plane passes through
 * the plane transform's position and faces world down. OnPreCull builds that plane in camera space
 * and CalculateObliqueMatrix rewrites the projection's third row to clip against it.
 */
using UnityEngine;

[System.Serializable]
public class Boundary {
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

public class ObliqueNear : MonoBehaviour 
{
	public Transform plane = null;
	
 	public Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane) 
	{
        // q is the clip-space corner on the far side of the plane, taken back into camera space;
        // the signs of the plane's x and y pick the corner.
        Vector4 q = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1.0f, 1.0f);
        // Scaling the plane so its dot product with q is 2 makes the new far plane pass through
        // that corner.
        Vector4 c = clipPlane * (2.0F / (Vector4.Dot (clipPlane, q)));
        // third row = clip plane - fourth row
        projection[2] = c.x - projection[3];
        projection[6] = c.y - projection[7];
        projection[10] = c.z - projection[11];
        projection[14] = c.w - projection[15];
        return projection;
    }

	public void OnPreCull() 
	{
		Matrix4x4 projection = camera.projectionMatrix;
		
		Matrix4x4 worldToCamera = camera.worldToCameraMatrix;
		Vector3 planePosition = worldToCamera.MultiplyPoint (plane.position);
		// The normal is world down turned into camera space, so the plane stays horizontal
		// whatever the plane transform's rotation.
		Vector3 planeNormal = worldToCamera.MultiplyVector (-Vector3.up);
		planeNormal.Normalize();
		Vector4 clipPlane = planeNormal;
		clipPlane.w = -Vector3.Dot (planeNormal, planePosition);
		
		camera.projectionMatrix = CalculateObliqueMatrix(projection, clipPlane);
	}
}
