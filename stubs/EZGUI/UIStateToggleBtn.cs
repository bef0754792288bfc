// Stand-in for EZ GUI's UIStateToggleBtn: a button with two states (0 and 1, as the settings check
// boxes have); the input delegate sees the TAP with the state as it was, then the tap flips it.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	protected int m_StateNum;

	public int StateNum { get { return m_StateNum; } }

	public void SetToggleState(int s)
	{
		m_StateNum = s;
	}

	protected override void OnTap()
	{
		m_StateNum = 1 - m_StateNum;
	}
}
