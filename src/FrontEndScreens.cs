/*
 * Holds the front-end screen objects behind a shared instance set in Awake. Both GetScreen lookups
 * scan m_screens in order and stop at the first object carrying the wanted component. The generic
 * form returns that component, and the type-name form returns the object itself; no match gives
 * null.
 */
using UnityEngine;

public class FrontEndScreens : MonoBehaviour
{
	public GameObject[] m_screens;
	
	private static FrontEndScreens g_instance = null;

    private void Awake()
    {
        g_instance = this;
    }
    
    public T GetScreen<T>() where T : Component
    {
        foreach (GameObject screen in m_screens)
        {
            T component = screen.GetComponent<T>();
            if (component)
            {
                return component;
            }
        }
        return null;
    }
    
    public GameObject GetScreen(string typeName)
    {
        foreach (GameObject screen in m_screens)
        {
            Component component = screen.GetComponent(typeName);
            if (component)
            {
                return screen;
            }
        }
        return null;
    }
    
    public static FrontEndScreens Instance()
    {
        return g_instance;
    }
}
