/*
 * Scores a rescue mission from the number of civilians saved out of those present, giving a reward
 * fraction, a GOLD, SILVER or FAILED grade, and the name of the results panel to show.
 */
using System.Collections.Generic;
using UnityEngine;

public class RescueResults : ModeResults
{
    // Fields
    public int m_numCivilians;
    public int m_numSaved;

    private string[] m_panels = { "RescueResults" };

    public RescueResults(int numSaved, int numCivilians)
    {
        m_numCivilians = numCivilians;
        m_numSaved = numSaved;
    }

	public float GetRewardPercentage()
	{
		// Uses float division, so 3 of 4 saved gives 0.75; with zero civilians it yields NaN or
		// infinity rather than throwing.
		return (float)m_numSaved / m_numCivilians;
	}

    public eModeResult GetResult(bool isUnlockMission)
    {
        // Unlock missions allow at most one civilian lost for SILVER: with 4 civilians, 3 saved is
        // SILVER and 2 is FAILED. Other missions give SILVER for any saved count above zero.
        if (isUnlockMission)
        {
            if (m_numSaved == m_numCivilians)
            {
                return eModeResult.GOLD;
            }
            else if (m_numSaved > 0 && m_numSaved == (m_numCivilians - 1))
            {
                return eModeResult.SILVER;
            }
            else
            {
                return eModeResult.FAILED;
            }
        }
        else
        {
            if (m_numSaved == m_numCivilians)
            {
                return eModeResult.GOLD;
            }
            else if (m_numSaved > 0)
            {
                return eModeResult.SILVER;
            }
            else
            {
                return eModeResult.FAILED;
            }
        }
    }

    /// <summary>
    /// Appends to the caller's list without clearing it.
    /// </summary>
    public void GetPanelsList(ref List<string> panelsOut)
    {
        foreach (string panel in m_panels)
        {
            panelsOut.Add(panel);
        }
    }

    public void ApplyResults(bool teamExtracted)
    {
    }
}
