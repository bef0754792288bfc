// Stand-in for EZ GUI's SpriteText: a text label. It holds its text (shown by the host's "show").
using UnityEngine;

public class SpriteText : MonoBehaviour, IHostText
{
	public float maxWidth;

	private string m_Text = string.Empty;

	public string Text
	{
		get { return m_Text; }
		set { m_Text = (value == null) ? string.Empty : value; }
	}

	public string HostText { get { return m_Text; } }
}
