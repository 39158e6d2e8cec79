/*
 * Stores one-off hint and help flags, a tip counter, an acceleration-bar counter and the last
 * globe camera position for the player, and writes them to and reads them from the save profile
 * under fixed key names. The save and load methods list the same keys, so a field added to one
 * must be added to the other with the same key to persist. Resetting the profile clears the hint
 * flags and tip counter only.
 */
using UnityEngine;

public class PettyData: MonoBehaviour
{
    // Fields
    public float m_globeZoomScale = 0f;
    public float m_globeLong = 0f;
    public float m_globeLat = 0f;
    public bool m_playerHasSeenResearchHelp = false;
    public bool m_shownHeathPackHint = false;
    public bool m_playedThroughTutorial = false;
    public bool m_playerHasSeenLittlebirdHelp = false;
    public bool m_shownEliteSolderIAPReminder = false;
    public bool m_shownMeleeHint = false;
    public bool m_shownGrenadesHint = false;
    public bool m_shownResearchReminder = false;
    public bool m_shownUseAccelerationBarReminder = false;
    /// <summary>
    /// A counter rather than a flag; it is saved and loaded but left unchanged by OnResetProfile.
    /// </summary>
    public int m_timesShownAccelerationBarTimeout = 0;
    public bool m_shownRubEnemiesHint = false;
    public bool m_shownBreakDownInfectionsHint = false;
    public bool m_shownUseAccelerationBarWillRefillHint = false;
    /// <summary>
    /// Tip index, set back to 0 on profile reset.
    /// </summary>
    public int m_tipNumber = 0;

    private static PettyData g_instance = null;
    /// <summary>
    /// Set in Awake; returns null until the component has awoken.
    /// </summary>
    public static PettyData Instance()
    {
        return g_instance;
    }

    private void Awake()
    {
        g_instance = this;
    }

    private void OnSaveProfile(SaveProfileUtil profile)
    {
        // Hack: Push globe camera into player data, so it's contained within save profile
        // Perhaps a separate callback is appropriate here, or this is an OK strategy
        if (GlobeController.Instance() != null)
        {
            // Each camera value is copied only when nonzero, so a zero reading leaves the last
            // stored or loaded value in place rather than overwriting it. When GlobeController has
            // no instance, the stored values are saved as they are.
            if (GlobeController.Instance().GetLong() != 0f)
            {
                m_globeLong = GlobeController.Instance().GetLong();
            }
            if (GlobeController.Instance().GetLat() != 0f)
            {
                m_globeLat = GlobeController.Instance().GetLat();
            }
            if (GlobeController.Instance().GetZoomScale() != 0f)
            {
                m_globeZoomScale = GlobeController.Instance().GetZoomScale();
            }
        }

        // Keys are the field names; OnLoadProfile reads the same keys back into the same fields.
        profile.SerialiseValue("m_globeZoomScale", ref m_globeZoomScale);
        profile.SerialiseValue("m_globeLong", ref m_globeLong);
        profile.SerialiseValue("m_globeLat", ref m_globeLat);
        profile.SerialiseValue("m_playerHasSeenResearchHelp", ref m_playerHasSeenResearchHelp);
        profile.SerialiseValue("m_shownHeathPackHint", ref m_shownHeathPackHint);
        profile.SerialiseValue("m_playedThroughTutorial", ref m_playedThroughTutorial);
        profile.SerialiseValue("m_playerHasSeenLittlebirdHelp", ref m_playerHasSeenLittlebirdHelp);
        profile.SerialiseValue("m_shownEliteSolderIAPReminder", ref m_shownEliteSolderIAPReminder);
        profile.SerialiseValue("m_shownMeleeHint", ref m_shownMeleeHint);
        profile.SerialiseValue("m_shownGrenadesHint", ref m_shownGrenadesHint);
        profile.SerialiseValue("m_shownResearchReminder", ref m_shownResearchReminder);
        profile.SerialiseValue("m_shownRubEnemiesHint", ref m_shownRubEnemiesHint);
        profile.SerialiseValue("m_shownUseAccelerationBarReminder", ref m_shownUseAccelerationBarReminder);
        profile.SerialiseValue("m_timesShownAccelerationBarTimeout", ref m_timesShownAccelerationBarTimeout);
        profile.SerialiseValue("m_shownBreakDownInfectionsHint", ref m_shownBreakDownInfectionsHint);
        profile.SerialiseValue("m_tipNumber", ref m_tipNumber);
        profile.SerialiseValue("m_shownUseAccelerationBarWillRefillHint", ref m_shownUseAccelerationBarWillRefillHint);
    }

    private void OnLoadProfile(LoadProfileUtil profile)
    {
        // Reads by the keys written in OnSaveProfile, overwriting the current field values
        // including the globe position.
        profile.SerialiseValue("m_globeZoomScale", ref m_globeZoomScale);
        profile.SerialiseValue("m_globeLong", ref m_globeLong);
        profile.SerialiseValue("m_globeLat", ref m_globeLat);
        profile.SerialiseValue("m_playerHasSeenResearchHelp", ref m_playerHasSeenResearchHelp);
        profile.SerialiseValue("m_shownHeathPackHint", ref m_shownHeathPackHint);
        profile.SerialiseValue("m_playedThroughTutorial", ref m_playedThroughTutorial);
        profile.SerialiseValue("m_playerHasSeenLittlebirdHelp", ref m_playerHasSeenLittlebirdHelp);
        profile.SerialiseValue("m_shownEliteSolderIAPReminder", ref m_shownEliteSolderIAPReminder);
        profile.SerialiseValue("m_shownMeleeHint", ref m_shownMeleeHint);
        profile.SerialiseValue("m_shownGrenadesHint", ref m_shownGrenadesHint);
        profile.SerialiseValue("m_shownResearchReminder", ref m_shownResearchReminder);
        profile.SerialiseValue("m_shownRubEnemiesHint", ref m_shownRubEnemiesHint);
        profile.SerialiseValue("m_shownUseAccelerationBarReminder", ref m_shownUseAccelerationBarReminder);
        profile.SerialiseValue("m_timesShownAccelerationBarTimeout", ref m_timesShownAccelerationBarTimeout);
        profile.SerialiseValue("m_shownBreakDownInfectionsHint", ref m_shownBreakDownInfectionsHint);
        profile.SerialiseValue("m_tipNumber", ref m_tipNumber);
        profile.SerialiseValue("m_shownUseAccelerationBarWillRefillHint", ref m_shownUseAccelerationBarWillRefillHint);
    }

    /// <summary>
    /// Clears the hint flags and tip number; the globe position, m_playedThroughTutorial and
    /// m_timesShownAccelerationBarTimeout keep their current values.
    /// </summary>
    private void OnResetProfile()
    {
        m_playerHasSeenResearchHelp = false;
        m_shownHeathPackHint = false;
        m_playerHasSeenLittlebirdHelp = false;
        m_shownEliteSolderIAPReminder = false;
        m_shownMeleeHint = false;
        m_shownGrenadesHint = false;
        m_shownResearchReminder = false;
        m_shownRubEnemiesHint = false;
        m_shownUseAccelerationBarReminder = false;
        m_shownBreakDownInfectionsHint = false;
        m_shownUseAccelerationBarWillRefillHint = false;
        m_tipNumber = 0;
    }
}
