using UnityEngine;

/// <summary>
/// The campaign's state: which stage is played, whether it is running, and whether it is the tutorial.
/// </summary>
public class GameStateDataController : MonoBehaviour
{
	public bool m_stageInProgress = false;
	public bool m_tutorial = false;
	public int m_currentStageIndex = 0;

	private static GameStateDataController g_instance = null;
	public static GameStateDataController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public bool IsStageInProgress()
	{
		return m_stageInProgress;
	}

	public bool IsTutorial()
	{
		return m_tutorial;
	}

	public int GetCurrentStageIndex()
	{
		return m_currentStageIndex;
	}
}
