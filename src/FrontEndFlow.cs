/*
 * Persistent launcher that, when enabled, activates the screen carrying the component named by
 * m_firstScreenType and then switches itself off.
 */
using UnityEngine;

public class FrontEndFlow : MonoBehaviour
{
	public string m_firstScreenType;

	private static FrontEndFlow g_instance = null;

    void Awake()
    {
        g_instance = this;

		DontDestroyOnLoad(gameObject);
    }
    
    void OnEnable()
    {
		if (m_firstScreenType == null)
		{
			return;
		}
		GameObject firstScreen = FrontEndScreens.Instance().GetScreen(m_firstScreenType);
		if (firstScreen != null)
		{
			// SetActive runs that screen's OnEnable at once, while this object is still active, so
			// a screen that calls HasJustStarted from its own OnEnable gets true.
			firstScreen.SetActive(true);
		}
        gameObject.SetActive(false);
    }

    public bool HasJustStarted(string typeName)
    {
        if (gameObject.activeInHierarchy && m_firstScreenType == typeName)
        {
            return true;
        }
        return false;
    }
    
    public static FrontEndFlow Instance()
    {
        return g_instance;
    }
}
