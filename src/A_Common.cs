using UnityEngine;

public class A_Common : MonoBehaviour
{
	public static Vector3 WorldPosOfMouse()
	{
		return ScreenToWorld (Input.mousePosition);
	}
	
	public static int BoolToInt(bool b)
	{
		return (b) ? 1 : 0;
	}
	
	public static bool IntToBool(int i)
	{
		return (i != 0) ? true : false;
	}
	
	public static Vector3 ScreenToWorld(Vector3 screenPos)
	{
		// Needs a camera tagged as main; z is then flattened to 0.
		Vector3 worldPos = Camera.main.ScreenToWorldPoint (screenPos);
		worldPos.z = 0;
		return worldPos;
	}
	
	public static Vector3 Vector3From2(Vector2 v)
	{
		return new Vector3(v.x,v.y,0);
	}
	
	public static Vector2 RotatePoint2D(Vector2 p, float rad)
	{
		var rotatedPoint = new Vector2();
		// A counterclockwise rotation, e.g. (1,0) by π/2 gives (0,1).
		var sinV = Mathf.Sin( rad );
		var cosV = Mathf.Cos( rad );
		rotatedPoint.x = cosV * p.x - sinV * p.y;
		rotatedPoint.y = sinV * p.x + cosV * p.y;
		return rotatedPoint;
	}

	public static Vector2 getProjectionPointWithinBounds(Vector2 p, Vector2 A, Vector2 B)
	{  
		//Vector 1 x y
		Vector2 a_to_p = new Vector2(p.x-A.x, p.y-A.y); 
		//Vector 2 x y
		Vector2 a_to_b = new Vector2(B.x - A.x, B.y - A.y); 
		float atb2 = a_to_b.sqrMagnitude;
		float atp_dot_atb = (a_to_p.x*a_to_b.x + a_to_p.y*a_to_b.y);
		// When A equals B this is 0/0, which gives NaN, and the clamps below leave NaN as it is.
		float t = atp_dot_atb / atb2; //find a value between 0 and 1 to see where along the line segment to find the closest point
		if (t < 0) t = 0; if (t > 1) t = 1; // corrections, avoid unwanted cases.
		return new Vector2(A.x + a_to_b.x * t, A.y + a_to_b.y * t); //point that is closest
	}
}
