// Stand-in for EZ GUI's UISlider and its UIScrollKnob (the knob, a child object "Knob" made on first use).
using UnityEngine;

public class UISlider : AutoSpriteControlBase
{
	public Vector2 knobSize;

	private UIScrollKnob m_Knob;

	public UIScrollKnob GetKnob()
	{
		if (m_Knob == null)
		{
			GameObject knobObj = new GameObject("Knob");
			knobObj.transform.parent = transform;
			m_Knob = knobObj.AddComponent<UIScrollKnob>();
		}
		return m_Knob;
	}
}

public class UIScrollKnob : SpriteRoot
{
}
