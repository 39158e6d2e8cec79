using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tracks the front end's current screen by name and the stack of screens pushed over, and the
/// player's current selections.
/// </summary>
class FrontEndStateController : MonoBehaviour
{
	// Set in the inspector to the screen the front end opens on.
	public string m_currentScreen = string.Empty;

	private Stack<string> m_screenStack = new Stack<string>();

	private int m_selectedLocation = -1;
	private SoldierData m_selectedSoldier = null;
	private HelicopterData m_selectedHelicopter = null;
	private Equipment m_selectedEquipment = null;

	private static FrontEndStateController g_instance = null;
	public static FrontEndStateController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	// The front end opens on the inspector's screen once every screen is awake.
	private void Start()
	{
		OpenScreen(m_currentScreen, "OnTransitionToScreenStarted");
	}

	public bool IsAtScreen(string screenName)
	{
		return m_currentScreen == screenName;
	}

	public int GetStackSize()
	{
		return m_screenStack.Count;
	}

	public void TransitionToNewScreen(string screenName)
	{
		CloseScreen(m_currentScreen);
		m_currentScreen = screenName;
		OpenScreen(screenName, "OnTransitionToScreenStarted");
	}

	public void PushScreen(string screenName)
	{
		m_screenStack.Push(m_currentScreen);
		TransitionToNewScreen(screenName);
	}

	public void PopScreen()
	{
		CloseScreen(m_currentScreen);
		m_currentScreen = m_screenStack.Pop();
		OpenScreen(m_currentScreen, "OnScreenResumed");
	}

	// The screen object FrontEndScreens finds by that name, or null when there is none.
	private GameObject FindScreen(string screenName)
	{
		if (FrontEndScreens.Instance() == null || string.IsNullOrEmpty(screenName))
		{
			return null;
		}
		return FrontEndScreens.Instance().GetScreen(screenName);
	}

	private void CloseScreen(string screenName)
	{
		GameObject screen = FindScreen(screenName);
		if (screen != null)
		{
			screen.SetActive(false);
		}
	}

	private void OpenScreen(string screenName, string message)
	{
		GameObject screen = FindScreen(screenName);
		if (screen != null)
		{
			screen.SetActive(true);
			// Lists and items below the screen receive it too.
			screen.BroadcastMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public int GetSelectedLocation()
	{
		return m_selectedLocation;
	}

	public void SetSelectedLocation(int locationID)
	{
		m_selectedLocation = locationID;
	}

	public SoldierData GetSelectedSoldier()
	{
		return m_selectedSoldier;
	}

	public void SetSelectedSoldier(SoldierData soldier)
	{
		m_selectedSoldier = soldier;
	}

	public HelicopterData GetSelectedHelicopter()
	{
		return m_selectedHelicopter;
	}

	public void SetSelectedHelicopter(HelicopterData helicopter)
	{
		m_selectedHelicopter = helicopter;
	}

	public Equipment GetSelectedEquipment()
	{
		return m_selectedEquipment;
	}

	public void SetSelectedEquipment(Equipment equipment)
	{
		m_selectedEquipment = equipment;
	}
}
