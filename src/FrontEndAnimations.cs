/*
 * Plays the front-end case lid, sliding lid and camera moves, and exposes one shared instance.
 * Awake registers that instance, cuts five named sub-clips from the camera node's clip by frame
 * range, and re-parents the camera under a device-specific child. Each play method sets direction
 * by the sign of the animation state's speed, so one clip serves both ways. IsCaseLidAnimating and
 * IsCameraMoving let callers wait for a move to finish.
 */
using UnityEngine;

public class FrontEndAnimations : MonoBehaviour
{
	public Transform m_cameraNode;
	public Animation m_caseOpenAnim;
	public Animation m_sliderOpenAnim;

	private Animation m_cameraAnim;

	/// <summary>
	/// Each pair holds the first and last frame of one camera sub-clip; Awake reads indices 0 and
	/// 1, so every array needs at least two entries.
	/// </summary>
	public int[] m_frontToSliderFrames = new int[2];
	public int[] m_sliderToLidFrames = new int[2];
	public int[] m_lidToCentreScreenFrames = new int[2];
	public int[] m_centreToLeftScreenFrames = new int[2];
	public int[] m_centreToRightScreenFrames = new int[2];
	public float m_caseAnimSpeed = 1.0f;
	public float m_frontToSliderSpeed = 1.0f;
	public float m_sliderToLidSpeed = 2.0f;
	public float m_lidToCentreScreenSpeed = 2.0f;
	public float m_centreToLeftScreenSpeed = 2.0f;
	public float m_centreToRightScreenSpeed = 2.0f;

	/// <summary>
	/// Set by the most recent Awake; Instance returns null until one has run.
	/// </summary>
	private static FrontEndAnimations g_instance = null;

    private void Awake()
    {
        g_instance = this;

		m_cameraAnim = m_cameraNode.GetComponent<Animation>();
		// All five sub-clips are cut from the same default clip, and these names are the keys the
		// MoveCamera methods index by, so the two must match.
		m_cameraAnim.AddClip(m_cameraAnim.clip, "FrontToSlider", m_frontToSliderFrames[0], m_frontToSliderFrames[1]);
		m_cameraAnim.AddClip(m_cameraAnim.clip, "SliderToLid", m_sliderToLidFrames[0], m_sliderToLidFrames[1]);
		m_cameraAnim.AddClip(m_cameraAnim.clip, "LidToCentreScreen", m_lidToCentreScreenFrames[0], m_lidToCentreScreenFrames[1]);
		m_cameraAnim.AddClip(m_cameraAnim.clip, "CentreToLeftScreen", m_centreToLeftScreenFrames[0], m_centreToLeftScreenFrames[1]);
		m_cameraAnim.AddClip(m_cameraAnim.clip, "CentreToRightScreen", m_centreToRightScreenFrames[0], m_centreToRightScreenFrames[1]);

		// Adjust safe area for ipad
		Camera camera = m_cameraNode.GetComponentInChildren<Camera>();
		// The camera is fetched once before the loop, so re-parenting it cannot change which
		// camera is moved. If several children match the device, the last match wins; if none
		// match, the camera keeps its parent.
		for (int i = 0; i < m_cameraNode.childCount; ++i)
		{
			if (Device.IsPad() && m_cameraNode.GetChild(i).name.Contains("Ipad"))
			{
				camera.transform.parent = m_cameraNode.GetChild(i);
			}
			else if (Device.IsPhone() && m_cameraNode.GetChild(i).name.Contains("Iphone"))
			{
				camera.transform.parent = m_cameraNode.GetChild(i);
			}
		}
    }

	public void OpenCase(bool open, bool immediately)
	{
		m_caseOpenAnim["FECase_MainLid"].speed = (open ? m_caseAnimSpeed : -m_caseAnimSpeed);
		// Immediately puts the time at the end the clip is heading toward, so the final pose shows
		// at once: opening jumps to length at positive speed, and closing jumps to 0 at negative
		// speed. Otherwise the clip starts from the far end and plays through.
		if (immediately)
		{
			m_caseOpenAnim["FECase_MainLid"].time = (open ? m_caseOpenAnim["FECase_MainLid"].length : 0.0f);
		}
		else
		{
			m_caseOpenAnim["FECase_MainLid"].time = (open ? 0.0f : m_caseOpenAnim["FECase_MainLid"].length);
		}
		m_caseOpenAnim.Play("FECase_MainLid");
		FrontEndAudioManager.Instance().OnCaseOpen();
	}

	public void OpenSlider(bool open)
	{
		// A request to open is ignored while the slider state's time is above zero; a request to
		// close always restarts from the end.
		if (m_sliderOpenAnim["FECase_SlidingLid"].time > 0.0f && open)
		{
			return;
		}
		m_sliderOpenAnim["FECase_SlidingLid"].speed = (open ? m_caseAnimSpeed : -m_caseAnimSpeed);
		m_sliderOpenAnim["FECase_SlidingLid"].time = (open ? 0.0f : m_sliderOpenAnim["FECase_SlidingLid"].length);
		m_sliderOpenAnim.Play("FECase_SlidingLid");
	}

	public void MoveCameraFromFrontToSlider(bool forwards)
	{
		// Forward starts at time 0 with positive speed, and backward starts at the clip length
		// with negative speed; for example, a 2-second span at speed 2 takes one second either
		// way.
		m_cameraAnim["FrontToSlider"].speed = (forwards ? m_frontToSliderSpeed : -m_frontToSliderSpeed);
		m_cameraAnim["FrontToSlider"].time = (forwards ? 0.0f : m_cameraAnim["FrontToSlider"].length);
		m_cameraAnim.Play("FrontToSlider");
	}

	public void MoveCameraFromSliderToLid(bool forwards)
	{
		m_cameraAnim["SliderToLid"].speed = (forwards ? m_sliderToLidSpeed : -m_sliderToLidSpeed);
		m_cameraAnim["SliderToLid"].time = (forwards ? 0.0f : m_cameraAnim["SliderToLid"].length);
		m_cameraAnim.Play("SliderToLid");
	}

	public void MoveCameraFromLidToCentreScreen(bool forwards, bool immediately)
	{
		m_cameraAnim["LidToCentreScreen"].speed = (forwards ? m_lidToCentreScreenSpeed : -m_lidToCentreScreenSpeed);
		if (immediately)
		{
			m_cameraAnim["LidToCentreScreen"].time = (forwards ? m_cameraAnim["LidToCentreScreen"].length : 0.0f);
		}
		else
		{
			m_cameraAnim["LidToCentreScreen"].time = (forwards ? 0.0f : m_cameraAnim["LidToCentreScreen"].length);
		}
		m_cameraAnim.Play("LidToCentreScreen");
	}

	public void MoveCameraFromCentreToLeftScreen(bool forwards)
	{
		m_cameraAnim["CentreToLeftScreen"].speed = (forwards ? m_centreToLeftScreenSpeed : -m_centreToLeftScreenSpeed);
		m_cameraAnim["CentreToLeftScreen"].time = (forwards ? 0.0f : m_cameraAnim["CentreToLeftScreen"].length);
		m_cameraAnim.Play("CentreToLeftScreen");
	}

	public void MoveCameraFromCentreToRightScreen(bool forwards)
	{
		m_cameraAnim["CentreToRightScreen"].speed = (forwards ? m_centreToRightScreenSpeed : -m_centreToRightScreenSpeed);
		m_cameraAnim["CentreToRightScreen"].time = (forwards ? 0.0f : m_cameraAnim["CentreToRightScreen"].length);
		m_cameraAnim.Play("CentreToRightScreen");
	}

    public bool IsCaseLidAnimating()
    {
		return m_caseOpenAnim.isPlaying;
	}
    
    public bool IsCameraMoving()
    {
		return m_cameraAnim.isPlaying;
	}
    
    public static FrontEndAnimations Instance()
    {
        return g_instance;
    }
}
