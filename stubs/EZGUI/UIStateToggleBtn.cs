// Stand-in for EZ GUI's UIStateToggleBtn: a button cycling through its states (two here, as the
// settings check boxes have); a tap advances the state before the input delegate sees the TAP.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	public int stateCount = 2;

	protected int m_StateNum;

	public int StateNum { get { return m_StateNum; } }

	public void SetToggleState(int s)
	{
		int count = (stateCount > 0) ? stateCount : 1;
		m_StateNum = ((s % count) + count) % count;
	}

	public void ToggleState()
	{
		SetToggleState(m_StateNum + 1);
	}

	protected override void OnTap()
	{
		ToggleState();
	}
}
