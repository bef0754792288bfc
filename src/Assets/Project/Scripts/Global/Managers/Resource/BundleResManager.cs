/*
 * Loads one platform-specific audio asset bundle through Unity's WWW cache and returns AudioClips
 * from it by name. LoadResource starts the download coroutine, which stores the bundle and reports
 * success or failure through the callback. Until a load succeeds, GetAudioClip returns null.
 */
using UnityEngine;
using System;
using System.Collections;

// 번들 리소스 매니저.
[AddComponentMenu("Project/Global/Managers/Resource/BundleResManager")]
public class BundleResManager : MonoBehaviour, IResourceManager
{
    // 사운드 에셋 번들.
    private AssetBundle m_AudioClipBundle;

    // URL.
    private string LOCAL_BUNDLE_URL = "jar:file://" + Application.dataPath + "!/Assets/Project/AssetBundle/";

    // 시작.
    void Start()
    {

    }

    // 갱신.
    void Update()
    {

    }

    // 리소스 로드.
    public void LoadResource( Action< bool > LoadResourceCallBack )
    {
        // Returns at once, and the callback fires later when the coroutine finishes.
        StartCoroutine( DownloadBundle( LoadResourceCallBack ) );
    }

    // 쓰이지 않는 에셋을 언로드.
    public void UnloadUnusedAssets()
    {

    }

    public AudioClip GetAudioClip( string path , string clipName )
    {
        // Covers both a load still in progress and a load that failed.
        if ( m_AudioClipBundle == null)
        {
            return null;
        }
        
        return m_AudioClipBundle.Load(clipName, typeof(AudioClip)) as AudioClip;
    }

    // 에셋 번들 다운로드.
    private IEnumerator DownloadBundle( Action< bool > LoadAssetBundleCallBack )
    {
        WWW downloadBundle = null;

        // 안드로이드 기반.
        if ( Application.platform == RuntimePlatform.Android )
        {
            // With version 1, Unity reuses a cached copy of this URL rather than loading the file
            // again.
            downloadBundle = WWW.LoadFromCacheOrDownload( LOCAL_BUNDLE_URL + "AudioClips_Android.unity3d", 1 );
        }
        // 아이폰 기반.
        else if( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            downloadBundle = WWW.LoadFromCacheOrDownload( LOCAL_BUNDLE_URL + "AudioClips_IPhone.unity3d" , 1 );
        }
         // PC 기준
        else
		{
			// Every platform other than Android and iPhone, the editor included, loads the Windows
			// bundle.
			downloadBundle = WWW.LoadFromCacheOrDownload( LOCAL_BUNDLE_URL + "AudioClips_StandaloneWindows.unity3d" , 1 );
		}

        yield return downloadBundle;

        // On failure the bundle is cleared, so GetAudioClip keeps returning null.
        if ( downloadBundle.isDone && downloadBundle.error == null )
        {
            m_AudioClipBundle = downloadBundle.assetBundle;

            LoadAssetBundleCallBack( true );
        }
        else
        {
            GL.Inst.DebugLogWarning( "BundleResManager::DownloadBundle() error occurs: " + downloadBundle.error );
            m_AudioClipBundle = null;
            LoadAssetBundleCallBack( false );
        }

        // The bundle taken from assetBundle stays loaded after the WWW object is disposed.
        downloadBundle.Dispose();
    }
}
