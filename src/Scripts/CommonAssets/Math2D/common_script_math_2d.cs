/*
 * Stateless 2D helpers for signed angles, line coefficients, tolerance and range tests, quadratic
 * roots, ray and segment crossing, and integer and fractional splits of a quotient.
 */
using UnityEngine;

public class common_script_math_2d {

	/// <summary>
	/// Vector2.Angle is unsigned (0 to 180). The cross product's z sign tells clockwise turns
	/// apart, giving a counter-clockwise angle in [0, 360). For example, (1,0) to (0,-1) gives 90
	/// with z = -1, so the result is 270.
	/// </summary>
	public static float rotate_angle( Vector2 vec_from, Vector2 vec_to )
	{
		float angle = Vector2.Angle( vec_from, vec_to );
		
		//I don't know what this is, just found some on google
		if( Vector3.Cross( vec_from, vec_to ).z < 0 )
		{
			angle = 360 - angle;
		}
		
		return angle;
	}

	/// <summary>
	/// Zero counts as non-negative. For example, a=-1 and b=3 gives true with result 3, and two
	/// negatives give false with result 0.
	/// </summary>
	public static bool min_non_negtive( float a, float b, out float result )
	{
		result = 0;
		if( a < 0 && b < 0 )
		{
			return false;
		}
		if( a < 0 )
		{
			result = b;
		}
		else if( b < 0 )
		{
			result = a;
		}
		else
		{
			result = Mathf.Min(a, b);
		}
		return true;
	}

	/// <summary>
	/// Fits y = kx + b through both points; (1,2) and (3,6) give k=2 and b=0. Equal x values set k
	/// to 1, so b = y1 - x1.
	/// </summary>
	public static void line_factor( Vector2 p_1 ,Vector2 p_2, out float k, out float b )
	{
		float p_1_x = p_1.x;
		float p_1_y = p_1.y;
		float p_2_x = p_2.x;
		float p_2_y = p_2.y;

		if( p_1_x - p_2_x == 0 )
		{
			k = 1;
		}
		else
		{
			k = ( p_1_y - p_2_y ) / ( p_1_x - p_2_x );
		}

		b = p_1_y - k * p_1_x;
	}

	/// <summary>
	/// Both the tolerance and the range bounds below are inclusive.
	/// </summary>
	public static bool is_approximate_equal( float a, float b, float error = 2.0f )
	{
		float result = Mathf.Abs( a - b );
		if( result <= error )
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public static bool is_in_range( float number, float min, float max )
	{
		if( ( number >= min ) && ( number <= max ) )
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	//solve the quadratic equation, return solution x
	public static bool solution_of_curve( float A, float B, float C, out float[] solution )
	{
		solution = new float[2];
		float det = Mathf.Pow( B, 2 ) - 4 * A * C;
		if( det < 0 )
		{
			return false;
		}
		else
		{
			float sqrt = Mathf.Sqrt(det);
			float divisor = 2 * A;
			float solution_1 = ( -B + sqrt ) / divisor;
			float solution_2 = ( -B - sqrt ) / divisor;
			
			solution[0] = solution_1;
			solution[1] = solution_2;
			return true;
		}
	}

	//intersect the ray origin + t * dir (t >= 0) with the segment a-b in the XY plane; hit is the crossing point
	public static bool intersect_with_segment( Vector3 dir, Vector3 origin, Vector3 a, Vector3 b, out Vector2 hit )
	{
		hit = Vector2.zero;
		Vector2 seg = new Vector2( b.x - a.x, b.y - a.y );
		Vector2 to_a = new Vector2( a.x - origin.x, a.y - origin.y );
		float denominator = dir.x * seg.y - dir.y * seg.x;
		// A near-zero cross product means the ray and segment are parallel. For origin (0,0), dir
		// (1,0) and segment (2,-1) to (2,1), t=2 and u=0.5, so the hit is (2,0). z is ignored.
		if( Mathf.Abs( denominator ) < 1e-6f )
		{
			return false;
		}

		float t = ( to_a.x * seg.y - to_a.y * seg.x ) / denominator;
		float u = ( to_a.x * dir.y - to_a.y * dir.x ) / denominator;
		if( t < 0 || u < 0 || u > 1 )
		{
			return false;
		}

		hit = new Vector2( origin.x + t * dir.x, origin.y + t * dir.y );
		return true;
	}

	//dividend must >= divisor
	public static int divide( float dividend, float divisor, out float remainder )
	{
		float result = dividend / divisor;
		int int_part = ( int )result;
		float remainder_part = result - int_part;
		remainder = remainder_part;
		return int_part;
	}
}
