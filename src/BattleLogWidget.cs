using UnityEngine;

/// <summary>
/// Short battle-log notices, shown in the small character dialog.
/// </summary>
public class BattleLogWidget : MonoBehaviour
{
	private static BattleLogWidget g_instance = null;
	public static BattleLogWidget Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	/// <summary>
	/// DialogManager's ShowCharacterSmall has no goto button, so the small dialog it opens is
	/// given the goto text and callback here, found by the same child name DialogManager uses.
	/// </summary>
	public void ShowSmallCharacterGoto(string message, string gotoText, ContinueCallback callback, bool tickerText, float autoContinueAfterTime)
	{
		DialogManager.Instance().ShowCharacterSmall(message, tickerText, autoContinueAfterTime);
		CharacterDialog smallDialog = GameObjectUtils.GetChildComponent<CharacterDialog>(DialogManager.Instance().transform, "CharacterSmall");
		smallDialog.Init(message, tickerText, autoContinueAfterTime, gotoText, callback);
	}
}
