using UnityEngine;

/// <summary>
/// The spec of one mission mode, a child of MissionSpecController.
/// </summary>
public class MissionSpec : MonoBehaviour
{
	public eMode m_mode;
}
