// Stand-in for EZ GUI's UIProgressBar: holds its value (0..1) and text.
using UnityEngine;

public class UIProgressBar : AutoSpriteControlBase, IHostText
{
	private float m_Value;

	public float Value
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}

	public string HostText { get { return Text; } }
}
