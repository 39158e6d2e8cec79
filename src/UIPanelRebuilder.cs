using UnityEngine;

/// <summary>
/// Stands for the UI panel's rebuild after its contents change. Nothing is drawn here, so what a
/// rebuild leaves to do is bring the layout of the grids under this object up to date at once.
/// </summary>
public class UIPanelRebuilder : MonoBehaviour
{
	public void Rebuild()
	{
		foreach (SRUIGrid grid in GetComponentsInChildren<SRUIGrid>())
		{
			grid.Reposition();
		}
	}
}
