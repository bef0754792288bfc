// Stand-in for EZ GUI's SpriteRoot (Above and Beyond Software): the base of every EZ GUI sprite.
// Nothing is drawn; the size, UVs and hidden state are held for the code that reads them.
using UnityEngine;

public abstract class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;

	protected Rect m_UVs = new Rect(0f, 0f, 1f, 1f);
	protected bool m_Hidden;

	public Rect UVs { get { return m_UVs; } }

	public virtual void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public virtual void SetUVs(Rect uv)
	{
		m_UVs = uv;
	}

	public virtual void Hide(bool tf)
	{
		m_Hidden = tf;
	}

	public bool IsHidden()
	{
		return m_Hidden;
	}
}
