/*
 * Shows a logo for about four seconds. Awake gives the logo its own material and hides the object.
 * Enabling the object also activates the TitleScreen screen, and Update fades the logo over the
 * last two seconds and then hides it. Start plays a helicopter cue once the audio manager exists.
 */
using UnityEngine;
using System.Collections;

public class CompanyLogoScreen : MonoBehaviour
{
	private Material m_material;
	private float m_timer = 0.0f;

	void Awake()
	{
		MeshRenderer logo = transform.GetComponentInChildren<MeshRenderer>();
		m_material = new Material(logo.material);
		logo.sharedMaterial = m_material;
		gameObject.SetActive(false);
	}

	IEnumerator Start()
	{
		while (FrontEndAudioManager.Instance() == null)
		{
			yield return 0;
		}
		FrontEndAudioManager.Instance().OnTriggerHelicopter();
	}

	public void OnEnable()
	{
		GameObjectUtils.EnableRecursive(transform, true);

		FrontEndScreens.Instance().GetScreen("TitleScreen").gameObject.SetActive(true);
	}

	void OnDisable()
	{
		GameObjectUtils.EnableRecursive(transform, false);
	}

	void Update()
	{
		m_timer += Time.deltaTime;
		if (m_timer > 4)
		{
			gameObject.SetActive(false);
		}
		else if (m_timer > 2)
		{
			Color logoColor = Color.white;
			// Alpha falls linearly from 1 at two seconds to 0 at four; at three seconds it is (4 -
			// 3) * 0.5 = 0.5.
			logoColor.a = (4 - m_timer) * 0.5f;
			m_material.SetColor("_Color", logoColor);
		}
	}
}
