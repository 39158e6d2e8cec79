/*
 * Shows one civilian's outcome. It hides the state object that does not apply (the fail state when
 * alive, the success state when dead) and writes the given name into that remaining state's
 * CivilianLabel child, leaving the text alone if the label is missing.
 */
using UnityEngine;

public class CivilianResultWidget : MonoBehaviour {
		
	public void Init(bool alive, string characterLabel)
	{
		GameObject fail = GameObjectUtils.FindChildGameObject(transform, "FailState");
		GameObject success = GameObjectUtils.FindChildGameObject(transform, "SuccessState");
		
		if (alive) 
		{
			GameObjectUtils.SetActiveRecursively(fail, false);
			
			UILabel label = GameObjectUtils.GetChildComponent<UILabel>(success.transform, "CivilianLabel");
			if (label != null)
			{
				label.text = characterLabel;
			}
		}
		else {
			GameObjectUtils.SetActiveRecursively(success, false);
			
			UILabel label = GameObjectUtils.GetChildComponent<UILabel>(fail.transform, "CivilianLabel");
			if (label != null)
			{
				label.text = characterLabel;
			}			
		}
	}
}
