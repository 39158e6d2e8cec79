// Stand-in for the UI library's (NGUI) text label: holds the text it would draw.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	[SerializeField] private string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}
}
