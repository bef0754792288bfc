// Stand-in for EZ GUI's AutoSpriteControlBase: the base of the controls (button, toggle, progress bar,
// text field). It holds the text and the input delegate; a tap from the host (IHostTappable) runs the
// delegate with PRESS and then TAP, as a touch pressed and released on the control does in EZ GUI; the
// control reacts to the tap (OnTap) after its delegate.
using UnityEngine;

public abstract class AutoSpriteControlBase : SpriteRoot, IUIObject, IHostTappable
{
	protected string m_Text = string.Empty;
	protected EZInputDelegate m_InputDelegate;
	private SpriteText m_SpriteText;

	public SpriteText spriteText
	{
		get
		{
			if (m_SpriteText == null)
			{
				m_SpriteText = new SpriteText();
			}
			return m_SpriteText;
		}
	}

	public virtual string Text
	{
		get { return m_Text; }
		set { m_Text = (value == null) ? string.Empty : value; }
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		m_InputDelegate = del;
	}

	public virtual bool HostTap()
	{
		if (UIManager.Exists() && UIManager.instance.blockInput)
		{
			return false;
		}

		POINTER_INFO ptr = new POINTER_INFO();
		ptr.targetObj = this;
		ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
		OnInput(ref ptr);

		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		OnInput(ref ptr);
		OnTap();
		return true;
	}

	protected virtual void OnTap()
	{
	}

	protected virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (m_InputDelegate != null)
		{
			m_InputDelegate(ref ptr);
		}
	}
}
