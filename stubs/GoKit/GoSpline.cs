// Stand-in for GoKit's GoSpline and GoDummyPath (this project's modified version): a path through nodes, walked by
// arc length; and the component that holds a path's nodes in a scene.
using System;
using System.Collections.Generic;
using UnityEngine;

// The curve follows the node count, as the callers expect (worlds_common_ai_enemy treats the end nodes of paths of
// more than four nodes as control points only; the jump path's apex is the quadratic Bezier's midpoint):
// useStraightLines or fewer than 3 nodes: straight lines through every node; 3 nodes: a quadratic Bezier and
// 4 nodes: a cubic Bezier, both from the first to the last node; 5 or more: a Catmull-Rom through the second to the
// second-last node, the first and last nodes being control points only (the world map's player icon relies on it).
public class GoSpline
{
	const int SAMPLES_PER_SEGMENT = 32;
	readonly Vector3[] m_nodes;
	readonly GoSplineType m_type;
	Vector3[] m_points;	// points along the path and the path's length up to each
	float[] m_lengths;

	public GoSpline(List<Vector3> nodes, bool useStraightLines = false) : this(nodes.ToArray(), useStraightLines)
	{
	}

	public GoSpline(Vector3[] nodes) : this(nodes, false)
	{
	}

	GoSpline(Vector3[] nodes, bool useStraightLines)
	{
		m_nodes = (Vector3[])nodes.Clone();
		int n = m_nodes.Length;
		m_type = useStraightLines || n < 3 ? GoSplineType.StraightLine : n == 3 ? GoSplineType.QuadraticBezier : n == 4 ? GoSplineType.CubicBezier : GoSplineType.CatmullRom;
	}

	public void buildPath()
	{
		if (m_type == GoSplineType.StraightLine)
		{
			m_points = (Vector3[])m_nodes.Clone();
		}
		else
		{
			int count = SAMPLES_PER_SEGMENT * (m_type == GoSplineType.CatmullRom ? m_nodes.Length - 3 : 1);
			m_points = new Vector3[count + 1];
			for (int i = 0; i <= count; i++)
			{
				m_points[i] = curve((float)i / count);
			}
		}
		m_lengths = new float[m_points.Length];
		for (int i = 1; i < m_points.Length; i++)
		{
			m_lengths[i] = m_lengths[i - 1] + (m_points[i] - m_points[i - 1]).magnitude;
		}
	}

	// The point at a fraction (0 to 1) of the path's length.
	internal Vector3 point(float t)
	{
		if (m_points == null)
		{
			buildPath();
		}
		int last = m_points.Length - 1;
		if (last < 0)
		{
			return Vector3.zero;
		}
		if (t <= 0 || last == 0)
		{
			return m_points[0];
		}
		if (t >= 1)
		{
			return m_points[last];
		}
		float distance = t * m_lengths[last];
		int i = Array.BinarySearch(m_lengths, distance);
		i = Math.Clamp(i < 0 ? ~i : i, 1, last);
		float span = m_lengths[i] - m_lengths[i - 1];
		float f = span > 0 ? (distance - m_lengths[i - 1]) / span : 1;
		return m_points[i - 1] * (1 - f) + m_points[i] * f;
	}

	Vector3 curve(float u)
	{
		Vector3[] p = m_nodes;
		float v = 1 - u;
		if (m_type == GoSplineType.QuadraticBezier)
		{
			return p[0] * (v * v) + p[1] * (2 * v * u) + p[2] * (u * u);
		}
		if (m_type == GoSplineType.CubicBezier)
		{
			return p[0] * (v * v * v) + p[1] * (3 * v * v * u) + p[2] * (3 * v * u * u) + p[3] * (u * u * u);
		}
		int segments = p.Length - 3;
		int i = Math.Min((int)(u * segments), segments - 1);
		float s = u * segments - i, s2 = s * s, s3 = s2 * s;
		return (p[i + 1] * 2 + (p[i + 2] - p[i]) * s + (p[i] * 2 - p[i + 1] * 5 + p[i + 2] * 4 - p[i + 3]) * s2
			+ (p[i + 1] * 3 - p[i] - p[i + 2] * 3 + p[i + 3]) * s3) * 0.5f;
	}
}

public class GoDummyPath : MonoBehaviour
{
	public List<Vector3> nodes = new List<Vector3>();

	// The centre of the nodes' bounding box: the middle of the area the path covers (cannons are searched around it).
	public Vector3 center
	{
		get
		{
			if (nodes.Count == 0)
			{
				return Vector3.zero;
			}
			Vector3 min = nodes[0], max = nodes[0];
			foreach (Vector3 node in nodes)
			{
				min = new Vector3(Math.Min(min.x, node.x), Math.Min(min.y, node.y), Math.Min(min.z, node.z));
				max = new Vector3(Math.Max(max.x, node.x), Math.Max(max.y, node.y), Math.Max(max.z, node.z));
			}
			return (min + max) * 0.5f;
		}
	}
}
