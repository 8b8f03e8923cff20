/*
 * Holds the x/z bounds that XDirector uses for camera following and draws them in the editor as a
 * red rectangle on the y=0 plane.
 */
using UnityEngine;

public class XCameraRange : MonoBehaviour
{
	public Vector2 m_cameraLimitedRangeMin = new Vector2(-50, -200);
	public Vector2 m_cameraLimitedRangeMax = new Vector2(50, 5);

	protected void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// Each Vector2's x maps to world x and its y to world z; the four lines are the far edge,
		// near edge, right edge and left edge.
		Vector3 p1 = new Vector3(m_cameraLimitedRangeMax.x, 0, m_cameraLimitedRangeMax.y);	// right up
		Vector3 p2 = new Vector3(m_cameraLimitedRangeMin.x, 0, m_cameraLimitedRangeMax.y);
		Gizmos.DrawLine(p1, p2);
		p1.x = m_cameraLimitedRangeMax.x;
		p1.z = m_cameraLimitedRangeMin.y;
		p2.x = m_cameraLimitedRangeMin.x;
		p2.z = m_cameraLimitedRangeMin.y;
		Gizmos.DrawLine(p1, p2);
		p1.x = m_cameraLimitedRangeMax.x;
		p1.z = m_cameraLimitedRangeMax.y;
		p2.x = m_cameraLimitedRangeMax.x;
		p2.z = m_cameraLimitedRangeMin.y;
		Gizmos.DrawLine(p1, p2);
		p1.x = m_cameraLimitedRangeMin.x;
		p1.z = m_cameraLimitedRangeMax.y;
		p2.x = m_cameraLimitedRangeMin.x;
		p2.z = m_cameraLimitedRangeMin.y;
		Gizmos.DrawLine(p1, p2);
	}
}
