using System.Collections.Generic;

public class ExterminationResults : ModeResults
{
	public float m_killedFraction;		// share of the infestation exterminated, 0 to 1
	public float m_damageFraction;		// share of the area lost to the zombies, 0 to 1

	private string[] m_panels = { "ExterminationResults" };

	public ExterminationResults(float killedFraction, float damageFraction)
	{
		m_killedFraction = killedFraction;
		m_damageFraction = damageFraction;
	}

	public float GetRewardPercentage()
	{
		return m_killedFraction;
	}

	/// <summary>
	/// Gold for everything killed with nothing lost. Silver for any kills, or for an unlock mission
	/// only when everything was killed.
	/// </summary>
	public eModeResult GetResult(bool isUnlockMission)
	{
		if (m_killedFraction >= 1f && m_damageFraction <= 0f)
		{
			return eModeResult.GOLD;
		}
		else if (isUnlockMission ? m_killedFraction >= 1f : m_killedFraction > 0f)
		{
			return eModeResult.SILVER;
		}
		return eModeResult.FAILED;
	}

	public void GetPanelsList(ref List<string> panelsOut)
	{
		panelsOut.AddRange(m_panels);
	}

	public void ApplyResults(bool teamExtracted)
	{
	}
}
