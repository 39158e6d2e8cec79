using System;
using UnityEngine;

/// <summary>
/// A curve over x from 0 to m_maxX, given as values sampled evenly along it (at least two):
/// the first at x = 0, the last at x = m_maxX. Evaluate interpolates linearly between samples.
/// </summary>
[Serializable]
public class NormalisedAnimationCurve
{
	public float m_maxX = 1f;
	public float[] m_values = new float[] { 0f, 1f };

	public float Evaluate(int x)
	{
		float position = Mathf.Clamp01(x / m_maxX) * (m_values.Length - 1);
		int index = Mathf.Min((int)position, m_values.Length - 2);
		return m_values[index] + (m_values[index + 1] - m_values[index]) * (position - index);
	}
}
