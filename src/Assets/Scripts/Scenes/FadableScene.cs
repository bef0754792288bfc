/*
 * Shared scene base that keeps a simple fade timer: DoFadeIn or DoFadeOut starts one of two
 * mutually exclusive modes. UpdateFade then adds Time.deltaTime until FADE_DURATION has passed and
 * clears the mode. Only the end of a fade-in calls OnFadeInEnd, and subclasses override the empty
 * scene hooks.
 */
using UnityEngine;

/// <summary>
/// 씬 베이스 : SceneManager 가 LoadScene, (2 프레임 뒤) LateLoadScene, 매 프레임 UpdateFade 와 UpdateScene, DestroyScene 을 부른다.
/// </summary>
public class FadableScene : MonoBehaviour
{
	private const float FADE_DURATION = 0.5f;

	private bool	m_IsFadeIn = false;
	private bool	m_IsFadeOut = false;
	private float	m_FadeDeltaTime = 0f;

	public bool IsFadeIn { get { return m_IsFadeIn; } }
	public bool IsFadeOut { get { return m_IsFadeOut; } }
	public float FadeOutDuration { get { return FADE_DURATION; } }

	#region 씬 서비스
	public virtual void LoadScene()
	{
		// Resets the fade state so the scene starts with no fade running.
		m_IsFadeIn = false;
		m_IsFadeOut = false;
		m_FadeDeltaTime = 0f;
	}

	public virtual void LateLoadScene()
	{
	}

	public virtual void UpdateScene()
	{
	}

	public virtual void DestroyScene()
	{
	}

	public virtual void OnApplicationPause(bool pause)
	{
	}

	public virtual void OnApplicationQuit()
	{
	}

	protected virtual void OnFadeInEnd()
	{
	}
	#endregion

	#region 페이드
	public void DoFadeIn()
	{
		m_IsFadeIn = true;
		m_IsFadeOut = false;
		m_FadeDeltaTime = 0f;
	}

	public void DoFadeOut()
	{
		m_IsFadeOut = true;
		m_IsFadeIn = false;
		m_FadeDeltaTime = 0f;
	}

	// 페이드 진행. 페이드 인이 끝나면 OnFadeInEnd().
	public void UpdateFade()
	{
		if (m_IsFadeIn == false && m_IsFadeOut == false)
			return;

		// For example, at 0.02 s per frame, 25 frames reach 0.5 s; the counter keeps its value
		// until the next DoFadeIn or DoFadeOut resets it.
		m_FadeDeltaTime += Time.deltaTime;
		if (m_FadeDeltaTime < FADE_DURATION)
			return;

		if (m_IsFadeIn)
		{
			m_IsFadeIn = false;
			OnFadeInEnd();
		}
		else
		{
			m_IsFadeOut = false;
		}
	}
	#endregion
}
