/*
 * Turns this object into a copy of one named icon. Awake adds a mesh filter and renderer, then
 * collects the collection object and its direct children that carry a MeshRenderer. SwitchToIcon
 * copies the mesh, scale and material of the first collected icon with that name, and does nothing
 * for an unknown name.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrontEndIcon : MonoBehaviour
{
    public GameObject m_iconCollection;

    private MeshFilter m_meshFilter;
    private MeshRenderer m_meshRenderer;
    private List<GameObject> m_icons = new List<GameObject>();
    
    public void Awake()
    {
        m_meshFilter = gameObject.AddComponent<MeshFilter>();
        m_meshRenderer = gameObject.AddComponent<MeshRenderer>();
       
        if (m_iconCollection)
        {
            if (m_iconCollection.GetComponent<MeshRenderer>() != null)
            {
                m_icons.Add(m_iconCollection);
            }
                
            for (int i = 0; i < m_iconCollection.transform.childCount; ++i)
            {
                if (m_iconCollection.transform.GetChild(i).GetComponent<MeshRenderer>() != null)
                {
                    m_icons.Add(m_iconCollection.transform.GetChild(i).gameObject);
                }
            }
        }
    }

    public void SwitchToIcon(string name)
    {
        foreach (GameObject icon in m_icons)
        {
            if (icon.name == name)
            {
                m_meshFilter.mesh = icon.GetComponent<MeshFilter>().mesh;
                // The icon's world scale becomes this object's local scale, so sizes match only
                // under an unscaled parent.
                transform.localScale = icon.transform.lossyScale;
                m_meshRenderer.material = icon.GetComponent<MeshRenderer>().material;
                
                return;
            }
        }
    }
}
