/*
 * Downloads the image at m_Url when the component starts, fits the sibling SimpleSprite to it and
 * shows the renderer, which stays hidden if the download fails. The end callback runs once whether
 * or not the download succeeded, and then the component removes itself while its GameObject stays.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Project/ETC/SimpleLogic/SimpleImageLoader")]
public class SimpleImageLoader : MonoBehaviour
{
	public  string m_Url;
    private SimpleSprite m_NoticeImage;
    private System.Action m_ImageLoadEndCallBack;
    
	// Use this for initialization
    void Start ()
    {
        gameObject.renderer.enabled = false;
        m_NoticeImage = gameObject.GetComponent<SimpleSprite>();
        StartCoroutine(LoadNoticeImage());
    }

    public void SetDelegate(System.Action dele)
    {
        m_ImageLoadEndCallBack = dele;
    }

    /// <summary>
    /// Unlike SetDelegate, this keeps callbacks added earlier. Either call must come before the
    /// download finishes, or the callback is never run.
    /// </summary>
    public void AddDelegate(System.Action dele)
    {
        m_ImageLoadEndCallBack += dele;
    }

    IEnumerator LoadNoticeImage()
    {
        WWW www = new WWW(m_Url);
        yield return www;
        
        if(www.isDone && www.error == null)
        {
            Texture2D noticeTexture = www.texture;
			
			GL.Inst.FitSpriteToImage(m_NoticeImage, noticeTexture);
            
            gameObject.renderer.enabled = true;
        }

        if (m_ImageLoadEndCallBack != null)
        {
            m_ImageLoadEndCallBack();
            m_ImageLoadEndCallBack = null;
        }

        Destroy( this );
    }


}
