using System.Collections;
using UnityEngine;

/// <summary>
/// A panel of the results screen, named in its list of panels. On OnShow it shows its part, then
/// calls PanelFinished once it has been up m_showTime seconds and the war points have stopped
/// ticking. This one shows the mode's grade and, for a rescue, a CivilianResultWidget per civilian,
/// the saved ones alive.
/// </summary>
public class ResultsPanel : MonoBehaviour
{
	public float m_showTime = 2.0f;
	public float m_spacing = 40.0f;		// between the widgets the panel adds to the list

	private void OnShow(ResultsScreen15 screen)
	{
		Show(screen);
		StartCoroutine(FinishWhenShown(screen));
	}

	protected virtual void Show(ResultsScreen15 screen)
	{
		ModeResults results = CurrentMissionResults.Instance().m_modeResults;
		MissionRewards rewards = CurrentMissionSetup.Instance().m_rewards;
		SetLabel(transform, "ResultLabel", results.GetResult(rewards != null && rewards.IsUnlockMission()).ToString());

		RescueResults rescue = results as RescueResults;
		for (int i = 0; rescue != null && i < rescue.m_numCivilians; i++)
		{
			GameObject civilian = screen.AddWidgetToList("CivilianResultWidget", m_spacing);
			civilian.GetComponent<CivilianResultWidget>().Init(i < rescue.m_numSaved, "Civilian " + (i + 1));
		}
	}

	private IEnumerator FinishWhenShown(ResultsScreen15 screen)
	{
		for (float shown = 0.0f; shown < m_showTime || screen.IsWarPointsTicking(); shown += Time.unscaledDeltaTime)
		{
			yield return null;
		}
		screen.PanelFinished();
	}

	protected static void SetLabel(Transform root, string childName, string text)
	{
		GameObjectUtils.GetChildComponent<UILabel>(root, childName).text = text;
	}
}
