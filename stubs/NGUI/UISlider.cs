// Stand-in for the UI library's (NGUI) slider: holds its value, kept in 0..1 as the library does.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] private float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
