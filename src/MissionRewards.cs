/*
 * Holds a mission's reward amounts. The scaling constructor derives a reduced set from a maximum,
 * and Init records the authored research points. MissionCreated then replaces zomberries and
 * research points with values from the reward pots. Init must run before MissionCreated, or
 * ResearchPot is passed zero.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionRewards
{
    // Fields
    private int m_authoredResearchPoints;
    public int m_credits;
    public string m_equipmentUnlock = string.Empty;
    public int m_researchPoints;
    public int m_zomberries;

    public MissionRewards()
    {
    }

    public MissionRewards(MissionRewards max, float factor)
    {
        // Each amount is floored after scaling: 15 research points at factor 0.5 gives 7.5, stored
        // as 7.
        m_credits = Mathf.FloorToInt(max.m_credits * factor);
        m_researchPoints = Mathf.FloorToInt(max.m_researchPoints * factor);
        m_zomberries = Mathf.FloorToInt(max.m_zomberries * factor);
        m_equipmentUnlock = max.m_equipmentUnlock;
    }

    public void Init()
    {
        m_authoredResearchPoints = m_researchPoints;
    }

    public void MissionCreated()
    {
        m_zomberries = ZomberryPot.Instance().GetSideMissionReward();
        m_researchPoints = ResearchPot.Instance().GetSideMissionReward(m_authoredResearchPoints);
    }

    public bool IsUnlockMission()
    {
        return m_equipmentUnlock != string.Empty;
    }

    public bool HasRewards()
    {
        return m_credits > 0 || m_researchPoints > 0 || m_zomberries > 0 || IsUnlockMission();
    }
}
