/// <summary>
/// The results panel showing what the mission gives: credits, research points, gold and any
/// equipment unlock.
/// </summary>
public class RewardsPanel : ResultsPanel
{
	protected override void Show(ResultsScreen15 screen)
	{
		MissionRewards rewards = CurrentMissionResults.Instance().GetRewards();
		SetLabel(transform, "CreditsLabel", NGUIUtils.GetNiceNumber(rewards.m_credits));
		SetLabel(transform, "ResearchPointsLabel", NGUIUtils.GetNiceNumber(rewards.m_researchPoints));
		SetLabel(transform, "ZomberriesLabel", NGUIUtils.GetNiceNumber(rewards.m_zomberries));
		SetLabel(transform, "UnlockLabel", rewards.m_equipmentUnlock);
	}
}
