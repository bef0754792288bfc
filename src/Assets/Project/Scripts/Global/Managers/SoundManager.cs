using UnityEngine;
using System;
using System.Collections.Generic;

// 사운드 매니저 : Resources "Sounds/{그룹}/{이름}" 의 AudioClip 을 관리.
// BGM (이름이 "BGM" 으로 시작) 은 ConfigData.BGMOn, 효과음은 EFMOn 일 때만 재생.
[AddComponentMenu("Project/Global/Managers/SoundManager")]
public class SoundManager : MonoBehaviour
{
    private const string SOUND_RES_PATH = "Sounds/";
    private const string BGM_PREFIX = "BGM";

    // 로드한 AudioClip (키 : "그룹/이름").
    private Dictionary<string, AudioClip> m_ClipDict = new Dictionary<string, AudioClip>();

    // 공용 사운드 AudioClip 로드.
    public void MakeGlobalSoundList()
    {
        foreach( GlobalSound sound in Enum.GetValues( typeof( GlobalSound ) ) )
        {
            if( sound != GlobalSound.None )
                GetClip( MakeKey( sound ) );
        }
    }

    public void PlayGlobalSound( PlayType playType, GlobalSound sound )
    {
        if( sound == GlobalSound.None )
            return;

        Play( playType, MakeKey( sound ) );
    }

    public void PlaySound( PlayType playType, GameSceneSound sound )
    {
        Play( playType, MakeKey( sound ) );
    }

    public void PlaySound( PlayType playType, FriendSceneSound sound )
    {
        Play( playType, MakeKey( sound ) );
    }

    public void StopSound( GameSceneSound sound )
    {
    }

    // BGM/효과음 설정이 바뀐 뒤 호출.
    public void UpdateSoundState()
    {
    }

    private void Play( PlayType playType, string key )
    {
        if( IsSoundOn( key ) )
            GetClip( key );
    }

    private AudioClip GetClip( string key )
    {
        AudioClip clip;
        if( m_ClipDict.TryGetValue( key, out clip ) == false )
        {
            clip = Resources.Load( SOUND_RES_PATH + key, typeof( AudioClip ) ) as AudioClip;
            m_ClipDict.Add( key, clip );
        }
        return clip;
    }

    private bool IsSoundOn( string key )
    {
        return key.Substring( key.IndexOf( '/' ) + 1 ).StartsWith( BGM_PREFIX ) ? DM.Inst.ConfigData.BGMOn : DM.Inst.ConfigData.EFMOn;
    }

    private static string MakeKey( Enum sound )
    {
        return sound.GetType().Name + "/" + sound.ToString();
    }
}
