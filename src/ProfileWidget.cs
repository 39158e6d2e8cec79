/*
 * Shows the player name stored for profile slot m_slot, with a delete button visible only while
 * that slot holds a profile. Deleting the profile resets the label to the empty-slot text and
 * hides the button.
 */
using UnityEngine;

internal class ProfileWidget : MonoBehaviour
{
	public int m_slot;

	UILabel m_nameLabel;
	GameObject m_deleteButton;
	
	void Awake()
	{
		m_nameLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "LoadButton");
		m_deleteButton = GameObjectUtils.FindChildTransform(transform, "DeleteButton").gameObject;
	}
	
	void Start()
	{
		// Without a ProfileManager, the label keeps its prefab text and the delete button keeps
		// its prefab visibility.
		if (ProfileManager.Instance() != null)
		{
			m_nameLabel.text = ProfileManager.Instance().GetPlayerName(m_slot);
			
			GameObjectUtils.SetActiveRecursively(m_deleteButton, ProfileManager.Instance().ProfileExists(m_slot));
		}
	}
	
	public void SetName(string text)
	{
		m_nameLabel.text = text;
	}
	
	void OnDeleteClicked()
	{
		ProfileManager.Instance().Delete(m_slot);
		
		if (BuildSettings.UseLocalisedStrings()) 
		{
			m_nameLabel.text = Localization.instance.Get("TEXT_Profile_Empty");
		}
		else {
			m_nameLabel.text = "Empty";
		}				
			
		GameObjectUtils.SetActiveRecursively(m_deleteButton, false);
	}
}
