// Stand-in for EZ GUI's UIButton: a button with a control state and a text; taps reach its input delegate.
using UnityEngine;

public class UIButton : AutoSpriteControlBase, IHostText
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	protected CONTROL_STATE m_CtrlState = CONTROL_STATE.NORMAL;

	public CONTROL_STATE controlState { get { return m_CtrlState; } }

	public virtual void SetControlState(CONTROL_STATE s)
	{
		m_CtrlState = s;
	}

	// As in EZ GUI, a disabled button takes no input.
	public override bool HostTap()
	{
		return m_CtrlState != CONTROL_STATE.DISABLED && base.HostTap();
	}

	public string HostText { get { return Text; } }
}
