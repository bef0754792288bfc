/*
 * Places one ranking marker for a friend. It shows the rank, slides horizontally by score within
 * the range held by its owning RankCompUI, and shows the friend's picture. The owner sets both
 * public fields before Start runs SetItemUI.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Project/Scenes/GameScene/UI/InGameRanking/RankCompItem")]
public class RankCompItem : MonoBehaviour
{
	public RankCompUI m_RankCompUI;
	public FriendData m_FriendData;
	
	private const float POS_RANGE_MIN		= -15;
	private const float POS_RANGE_MAX		= 15;
	
	private GameObject m_RankTextObj;
	private GameObject m_ImageObj;	
	
	private SpriteText m_RankText;
	private SimpleSprite m_ImageSprite;
	
	private void Start()
	{
		FindGameObjects();
		SetItemUI();
	}
	
	private void Update()
	{
		
	}
	
	public void SetItemUI()
	{
		m_RankText.Text = m_FriendData.ScoreRank.ToString();

		CalcPosition();
		
		SetProfileImage();
	}
	
	private void FindGameObjects()
	{
		m_RankTextObj = base.gameObject.transform.FindChild("Rank/RankText").gameObject;
		m_ImageObj = base.gameObject.transform.FindChild("Image/ImageArea").gameObject;
		
		m_RankText	= m_RankTextObj.GetComponent<SpriteText>();
		m_ImageSprite = m_ImageObj.GetComponent<SimpleSprite>();
	}
	
	private void CalcPosition()
	{
		int iScoreDiff = m_RankCompUI.MaxScore - m_RankCompUI.MinScore;
		float fPosRatio = 0f;
	
		if ( iScoreDiff > 0 )
		{
			// Score is mapped to 0..1 across the shown range: with min 100, max 300 and score 200
			// the ratio is 0.5, so x = -15 + 0.5 * 30 = 0.
			fPosRatio = (float) (m_FriendData.Score - m_RankCompUI.MinScore) / (float) iScoreDiff;
		}
		else
		{
			// All shown scores are equal, so the marker is centered.
			fPosRatio = 0.5f;
		}
		
		float fPosDiff = POS_RANGE_MAX - POS_RANGE_MIN;	
		Vector3 vecPos = base.gameObject.transform.localPosition;
		vecPos.x = POS_RANGE_MIN + ( fPosRatio * fPosDiff );
		
		// Depth comes from rank: with MaxRank 5, rank 3 gets z = -0.2, and the highest rank number
		// sits at 0.
		vecPos.z = (float) (m_FriendData.ScoreRank - m_RankCompUI.MaxRank) / 10.0f;
		
		base.gameObject.transform.localPosition = vecPos;
	}
	
	private void SetProfileImage()
	{
		if ( m_FriendData.Picture == null )
		{
			if ( m_FriendData.PictureUrl == null || m_FriendData.PictureUrl.Length == 0 )
			{
				return;
			}
			
			// There is no picture yet but a URL exists, so the picture is downloaded. With
			// neither, the image is left as it is.
			StartCoroutine( LoadProfileImage() );
		}
		else if (m_ImageSprite.renderer.material.mainTexture != m_FriendData.Picture   )
		{
			m_ImageSprite.renderer.material.mainTexture = m_FriendData.Picture;
		}
	}
	
	private IEnumerator LoadProfileImage()
	{
		WWW www = new WWW( m_FriendData.PictureUrl );
		yield return www;
		
		// A failed download leaves the image unchanged.
		if ( www.isDone && www.error == null )
		{
			// Set Profile Info
			m_FriendData.LoadProfileImage( m_ImageSprite, www, true );
		}
		
		yield break;		
	}
}
