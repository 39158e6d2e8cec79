using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's profile slots and settings.
/// Each PersistantGameObject keeps the profile being played in PlayerPrefs under its object name. A slot
/// keeps a copy of those entries ("Profile{n}Data", one "object name TAB saved string" line each) and the
/// player's name ("Profile{n}Name", present only while the slot holds a profile). Saving writes every
/// persistent object and copies the entries into the current slot; loading a slot copies them back and
/// reads every persistent object.
/// </summary>
public class ProfileManager : MonoBehaviour
{
	private const string NOTIFICATIONS_KEY = "NotificationsEnabled";

	public bool m_notificationsEnabled = true;

	private int m_slot = -1;	// -1: no slot chosen yet, saves stay in the persistent objects' own entries
	private bool m_saving = false;
	private bool m_loadingFailed = false;

	private static ProfileManager g_instance = null;
	public static ProfileManager Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
		if (PlayerPrefs.HasKey(NOTIFICATIONS_KEY))
		{
			m_notificationsEnabled = PlayerPrefs.GetInt(NOTIFICATIONS_KEY) != 0;
		}
	}

	/// <summary>
	/// Once every persistent object is awake and before the first save: each reads back its saved entry;
	/// one without an entry starts as a new profile does.
	/// </summary>
	private void Start()
	{
		foreach (PersistantGameObject persistent in FindObjectsOfType(typeof(PersistantGameObject)))
		{
			if (PlayerPrefs.HasKey(persistent.name))
			{
				persistent.Read();
			}
			else
			{
				GameObjectUtils.SendMessageToChildren(persistent.transform, "OnResetProfile", null, true);
			}
		}
	}

	private static string NameKey(int slot)
	{
		return "Profile" + slot + "Name";
	}

	private static string DataKey(int slot)
	{
		return "Profile" + slot + "Data";
	}

	public string GetPlayerName(int slot)
	{
		if (ProfileExists(slot))
		{
			return PlayerPrefs.GetString(NameKey(slot));
		}
		return BuildSettings.UseLocalisedStrings() ? Localization.instance.Get("TEXT_Profile_Empty") : "Empty";
	}

	public bool ProfileExists(int slot)
	{
		return PlayerPrefs.HasKey(NameKey(slot));
	}

	public void Delete(int slot)
	{
		PlayerPrefs.DeleteKey(NameKey(slot));
		PlayerPrefs.DeleteKey(DataKey(slot));
		if (slot == m_slot)
		{
			m_slot = -1;
		}
	}

	/// <summary>
	/// Starts a new profile in the slot: every object under each persistent object gets OnResetProfile,
	/// then the profile is saved in the slot under the player's name.
	/// </summary>
	public void NewProfile(int slot, string playerName)
	{
		foreach (PersistantGameObject persistent in FindObjectsOfType(typeof(PersistantGameObject)))
		{
			GameObjectUtils.SendMessageToChildren(persistent.transform, "OnResetProfile", null, true);
		}
		m_slot = slot;
		PlayerPrefs.SetString(NameKey(slot), playerName);
		Save(false, false);
	}

	/// <summary>
	/// Makes the slot's saved profile the one being played and reads it into the persistent objects.
	/// </summary>
	public void Load(int slot)
	{
		m_slot = slot;
		Dictionary<string, string> entries = new Dictionary<string, string>();
		foreach (string line in PlayerPrefs.GetString(DataKey(slot), string.Empty).Split('\n'))
		{
			string[] parts = line.Split('\t');
			if (parts.Length == 2)
			{
				entries[parts[0]] = parts[1];
			}
		}
		foreach (PersistantGameObject persistent in FindObjectsOfType(typeof(PersistantGameObject)))
		{
			string saved;
			if (entries.TryGetValue(persistent.name, out saved))
			{
				PlayerPrefs.SetString(persistent.name, saved);
			}
			else
			{
				PlayerPrefs.DeleteKey(persistent.name);
			}
			persistent.Read();
		}
	}

	/// <summary>
	/// Writes every persistent object and copies the profile into the current slot. inBackground writes one
	/// object a frame (IsSaving until done); withSettings saves the settings too. Once loading has failed
	/// nothing is written, so the profile that could not be read is not overwritten.
	/// </summary>
	public void Save(bool inBackground, bool withSettings)
	{
		if (m_loadingFailed)
		{
			return;
		}
		if (withSettings)
		{
			SaveSettings();
		}
		StopAllCoroutines();
		m_saving = true;
		IEnumerator save = WriteProfile();
		if (inBackground)
		{
			StartCoroutine(save);
		}
		else
		{
			while (save.MoveNext())
			{
			}
		}
	}

	private IEnumerator WriteProfile()
	{
		string entries = string.Empty;
		foreach (PersistantGameObject persistent in FindObjectsOfType(typeof(PersistantGameObject)))
		{
			// Skips an object destroyed since the save began.
			if (persistent != null)
			{
				persistent.Write();
				entries += persistent.name + "\t" + PlayerPrefs.GetString(persistent.name) + "\n";
				yield return null;
			}
		}
		if (m_slot >= 0)
		{
			PlayerPrefs.SetString(DataKey(m_slot), entries);
		}
		m_saving = false;
	}

	public bool IsSaving()
	{
		return m_saving;
	}

	/// <summary>
	/// True when no save is running and, if includeTransactions, no store transaction is still waiting
	/// (so a purchase in flight gets into the save).
	/// </summary>
	public bool IsSafeToSave(bool includeTransactions)
	{
		if (m_saving)
		{
			return false;
		}
		return !includeTransactions || PlayerInventory.Instance() == null || !PlayerInventory.Instance().IsTransactionsWaiting();
	}

	public void SaveSettings()
	{
		PlayerPrefs.SetInt(NOTIFICATIONS_KEY, m_notificationsEnabled ? 1 : 0);
	}

	public bool GetNotificationsEnabled()
	{
		return m_notificationsEnabled;
	}

	public void SetLoadingFailed()
	{
		m_loadingFailed = true;
	}
}
