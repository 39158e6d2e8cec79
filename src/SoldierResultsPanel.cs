using UnityEngine;

/// <summary>
/// The results panel showing each soldier's result (name, health left or killed, XP earned); the
/// squad's XP counts up the war points.
/// </summary>
public class SoldierResultsPanel : ResultsPanel
{
	protected override void Show(ResultsScreen15 screen)
	{
		int xp = 0;
		foreach (CurrentMissionResults.SoldierResult result in CurrentMissionResults.Instance().m_soldierResults)
		{
			Transform widget = screen.AddWidgetToList("SoldierResultWidget", m_spacing).transform;
			SetLabel(widget, "NameLabel", result.m_soldier.GetName());
			SetLabel(widget, "StateLabel", result.IsDead() ? "KIA" : Mathf.RoundToInt(result.m_health * 100.0f) + "%");
			SetLabel(widget, "XPLabel", NGUIUtils.GetNiceNumber(result.m_xp));
			xp += result.m_xp;
		}
		screen.AddWarPoints(xp);
	}
}
