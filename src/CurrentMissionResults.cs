using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What happened in the mission just played, until ApplyResults hands it on and clears it.
/// </summary>
public class CurrentMissionResults : MonoBehaviour
{
	public class SoldierResult
	{
		public SoldierData m_soldier;
		public float m_health;			// left at the end, 0 to 1; -1 when killed
		public int m_xp;				// earned in the mission
		public int m_kills;

		public bool IsDead()
		{
			return m_health < 0f;
		}
	}

	public int m_creditsPerPickup = 100;
	public int m_zomberriesPerPickup = 1;

	public ModeResults m_modeResults;
	public List<SoldierResult> m_soldierResults = new List<SoldierResult>();
	private bool m_success = false;
	private int m_numCreditsPickups = 0;
	private int m_numZomberryPickups = 0;

	private static CurrentMissionResults g_instance = null;
	public static CurrentMissionResults Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public void MissionFinished(ModeResults modeResults, bool success)
	{
		m_modeResults = modeResults;
		m_success = success;
	}

	public void OnCreditsPickup()
	{
		m_numCreditsPickups++;
	}

	public void OnZomberryPickup()
	{
		m_numZomberryPickups++;
	}

	/// <summary>
	/// A health of -1 marks a soldier killed in the mission; the XP it earned is shown but lost.
	/// </summary>
	public void AddSoldierResult(SoldierData soldier, float health, int xp, int kills)
	{
		SoldierResult result = new SoldierResult();
		result.m_soldier = soldier;
		result.m_health = health;
		result.m_xp = xp;
		result.m_kills = kills;
		m_soldierResults.Add(result);
	}

	public bool IsSuccess()
	{
		return m_success;
	}

	public bool HasPickedUpReward()
	{
		return m_numCreditsPickups > 0 || m_numZomberryPickups > 0;
	}

	/// <summary>
	/// The pickups, always kept, plus on success the mission's rewards scaled by how well the mode
	/// went.
	/// </summary>
	public MissionRewards GetRewards()
	{
		MissionRewards maxRewards = CurrentMissionSetup.Instance().m_rewards;
		MissionRewards rewards = new MissionRewards();
		if (m_success && maxRewards != null)
		{
			rewards = new MissionRewards(maxRewards, m_modeResults.GetRewardPercentage());
		}
		rewards.m_credits += m_numCreditsPickups * m_creditsPerPickup;
		rewards.m_zomberries += m_numZomberryPickups * m_zomberriesPerPickup;
		return rewards;
	}

	/// <summary>
	/// Hands the rewards to the player; the killed leave the roster, the living get their XP (with
	/// the player's XP boost).
	/// </summary>
	public void ApplyResults()
	{
		PlayerData15 player = PlayerData15.Instance();
		MissionRewards rewards = GetRewards();
		player.AwardCredits(rewards.m_credits);
		player.AwardResearchPoints(rewards.m_researchPoints);
		if (rewards.m_zomberries > 0)
		{
			player.AwardZomberries(rewards.m_zomberries, "Mission");
		}
		if (rewards.IsUnlockMission())
		{
			EquipmentDatabase.Instance().MakeOwned(EquipmentDatabase.Instance().FindEquipment(rewards.m_equipmentUnlock));
		}

		m_modeResults.ApplyResults(m_success);

		float xpScale = player.GetXPMultiplier() + player.GetBoostAmount(PlayerData15.eBoostType.XP);
		foreach (SoldierResult result in m_soldierResults)
		{
			if (result.IsDead())
			{
				SoldierRoster.Instance().SoldierKilled(result.m_soldier);
			}
			else
			{
				result.m_soldier.AddXP(Mathf.FloorToInt(result.m_xp * xpScale));
			}
		}

		m_soldierResults.Clear();
		m_numCreditsPickups = 0;
		m_numZomberryPickups = 0;
	}
}
