using System.Collections.Generic;

/// <summary>
/// The outcome of a mission, as its mode grades it.
/// </summary>
public interface ModeResults
{
	float GetRewardPercentage();
	eModeResult GetResult(bool isUnlockMission);
	void GetPanelsList(ref List<string> panelsOut);
	void ApplyResults(bool teamExtracted);
}
