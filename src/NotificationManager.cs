/*
 * Schedules Android local reminders when the app is paused or quits, and cancels them when it
 * comes back. Game code records absolute due times through the Set methods. RefreshNotifications
 * turns each due time into a delay from now, drops any below the minimum, and issues the rest
 * under sequential IDs from GetNextID. ResetNotifications later cancels those IDs and restarts
 * numbering at 0. Awake registers the instance returned by Instance and clears any leftover
 * reminders.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotificationManager : MonoBehaviour
{
    /// <summary>
    /// Size of the ID range that a reset always cancels, even when fewer IDs were handed out since
    /// the last reset.
    /// </summary>
    const int MAX_NOTIFICATIONS = 20;

	/// <summary>
	/// Absolute due times in seconds on the CurrentTime clock; 0 or any time already past means no
	/// reminder is sent for that event.
	/// </summary>
	private double m_barCompletelyFullTime = 0f;
	private double m_barSegmentRefilled = 0f;

	private class BoostNotification
	{
		public PlayerData15.eBoostType boostType;
		public double expiryWarningTime;
	}
	/// <summary>
	/// Every boost registered is kept and rechecked on each refresh; entries whose warning time has
	/// passed fail the minimum-delay test and are skipped.
	/// </summary>
	private List<BoostNotification> m_boostNotifications = new List<BoostNotification>();

	private int m_nextNotificationID = 0;
	/// <summary>
	/// Compared in minutes, so a reminder due in 780 s (13 minutes) is skipped and one due in 840 s
	/// or more is sent.
	/// </summary>
	private int m_minimumDelayForNotification = 14; // Some people are testing now and will try closing the app immediately. So, we don't want to send any notifications unless they'll definitely be there a while.

    static NotificationManager g_instance = null;
	
	void Awake()
	{
        g_instance = this;
		
		ResetNotifications();
	}

	void OnApplicationQuit()
	{
		RefreshNotifications();
	}
	
	/// <summary>
	/// Pausing schedules reminders for the time away, and resuming cancels them so they do not fire
	/// during play.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			RefreshNotifications();
		}
		else 
		{
			ResetNotifications();
		}
	}
	
	public void SetBarCompletelyFullTime(double delayInSeconds)
	{
		// Stored as an absolute time so the delay can be recomputed at pause time; a 3600 s delay
		// set now yields a 1800 s reminder if the app pauses half an hour later.
		m_barCompletelyFullTime = CurrentTime.GetCurrentTimeInSeconds() + delayInSeconds;		
	}
	
	public void SetBarSegmentRefillTime(double delayInSeconds)
	{
		m_barSegmentRefilled = CurrentTime.GetCurrentTimeInSeconds() + delayInSeconds;
	}

	public void SetBoostExpireTime(PlayerData15.eBoostType type, double delayInSeconds)
	{
		double notificationOffsetInSecs = MathUtils.HoursToSeconds(1f);

		BoostNotification notification = new BoostNotification();
		notification.boostType = type;
		// The warning falls one hour before expiry: a boost lasting 7200 s gets a warning 3600 s
		// from now, while one lasting under an hour gets a time already past, which refresh skips.
		notification.expiryWarningTime = CurrentTime.GetCurrentTimeInSeconds() + delayInSeconds - notificationOffsetInSecs;

		m_boostNotifications.Add(notification);
	}

	void RefreshNotifications()
	{
		// With notifications switched off in the profile, this returns before the reset, so
		// nothing is cancelled or scheduled here.
		if (!ProfileManager.Instance().GetNotificationsEnabled())
		{
			return;
		}

		if (TimeData.Instance() != null)
		{
			TimeData.Instance().SetupNotifications();
		}

		// See what notifications were set, and re - issue them, first cancelling all current notifs.
		double currentTime = CurrentTime.GetCurrentTimeInSeconds();
		
		// The current time is read before this reset, and cancelling first with IDs restarting at
		// 0 keeps this refresh from stacking on reminders from an earlier call.
		ResetNotifications();
		
		bool usingLocalisation = BuildSettings.UseLocalisedStrings();

		if (m_barSegmentRefilled > currentTime)
		{
			float timeInSecs = (float)(m_barSegmentRefilled - currentTime);
			// The threshold test uses minutes, while the scheduled delay is the same interval
			// floored to whole seconds.
			if (MathUtils.SecondsToMinutes(timeInSecs) >= m_minimumDelayForNotification)
			{
				NotificationsAndroid.SetupNotification(GetNextID(), 
				                                       usingLocalisation ? Localization.instance.Get("TEXT_Time_Bar_Refilled")  : "Time bar refilled", 
				                                       "Global Outbreak",
				                                       usingLocalisation ? Localization.instance.Get("TEXT_Segment_Refilled") : "A segment on your time bar has now been refilled",
				                                       Mathf.FloorToInt(timeInSecs));
			}
		}
		
		if (m_barCompletelyFullTime > currentTime)
		{
			float timeInSecs = (float)(m_barCompletelyFullTime - currentTime);
			if (MathUtils.SecondsToMinutes(timeInSecs) >= m_minimumDelayForNotification)
			{
				NotificationsAndroid.SetupNotification(GetNextID(), 
				                                       usingLocalisation ? Localization.instance.Get("TEXT_Time_Bar_Refilled")  : "Time bar refilled", 
				                                       "Global Outbreak",
				                                       usingLocalisation ? Localization.instance.Get("TEXT_All_Segments_Refilled") : "Your time bar has now been completely refilled",
				                                       Mathf.FloorToInt(timeInSecs));
			}
		}

		foreach (BoostNotification notification in m_boostNotifications)
		{
			// Only XP boosts produce a reminder; other boost types stay in the list but are
			// ignored here.
			if (notification.boostType == PlayerData15.eBoostType.XP)
			{
				float timeInSecs = (float)(notification.expiryWarningTime - currentTime);
				if (MathUtils.SecondsToMinutes(timeInSecs) >= m_minimumDelayForNotification)
				{
					NotificationsAndroid.SetupNotification(GetNextID(), 
					                                       usingLocalisation ? Localization.instance.Get("TEXT_Boost_Expiring")  : "Boost addon expiring", 
					                                       "Global Outbreak",
					                                       usingLocalisation ? Localization.instance.Get("TEXT_XP_Boost_Expiring") : "Your XP boost is about to expire",
					                                       Mathf.FloorToInt(timeInSecs));
				}
			}
		}

		if (EquipmentDatabase.Instance() != null)
		{
			bool foundRole = false;

			int count = EquipmentDatabase.Instance().GetNumActiveResearchables();
			for (int i=0; i<count; ++i)
			{
				Researchable resItem = EquipmentDatabase.Instance().GetResearchable(i);

				if (resItem != null)
				{
					if (resItem.IsItemEquipment())
					{
						// Each equipment item still being researched gets its own reminder at its
						// remaining time, subject to the same minimum.
						if (MathUtils.SecondsToMinutes(resItem.GetRemainingTime()) >= m_minimumDelayForNotification)
						{
							NotificationsAndroid.SetupNotification(GetNextID(), 
							                                       usingLocalisation ? Localization.instance.Get("TEXT_New_Weapon_Unlocked") : "New weapon unlocked", 
							                                       "Global Outbreak",
							                                       usingLocalisation ? Localization.instance.Get("TEXT_New_Weapon_Unlocked_Long") : "A new weapon has been unlocked",
							                                       Mathf.FloorToInt(resItem.GetRemainingTime()));
						}
					}
					else 
					{
						// Non-equipment items are not scheduled one by one; they only set the flag
						// for the single reminder below.
						foundRole = true;
					}
				}
			}
			// Only bother notifying the player about new roles.
			if (foundRole)
			{
				// Sent at a fixed 24 hours whatever the items' remaining times, and without the
				// minimum-delay check.
				NotificationsAndroid.SetupNotification(GetNextID(), 
				                                       usingLocalisation ? Localization.instance.Get("TEXT_New_Item_Researched") : "New item researched", 
				                                       "Global Outbreak",
				                                       usingLocalisation ? Localization.instance.Get("TEXT_New_Item_Researched_Long") : "A new item has been researched",
				                                       Mathf.FloorToInt(MathUtils.HoursToSeconds(24)));
			}
		}
	}

    void ResetNotifications()
	{
	    // IDs 0 to 19 are cancelled, and any handed out past them since the last reset; one past 19
	    // from before a restart is not known here.
	    for (int i = 0; i < Mathf.Max(MAX_NOTIFICATIONS, m_nextNotificationID); i++)
	    {
	        NotificationsAndroid.CancelNotification(i);
	    }
		m_nextNotificationID = 0;
	}
	
	int GetNextID()
	{
		// The first ID handed out is 0, so the first MAX_NOTIFICATIONS reminders are those a reset cancels.
		return m_nextNotificationID++;
	}

    public static NotificationManager Instance()
	{
		return g_instance;
	}
};
