// Stand-in for EZ GUI's SpriteRoot (Above and Beyond Software): the base of every EZ GUI sprite.
// Nothing is drawn; the size and UVs are held for the code that reads them.
using UnityEngine;

public abstract class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;

	protected Rect m_UVs = new Rect(0f, 0f, 1f, 1f);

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
}
