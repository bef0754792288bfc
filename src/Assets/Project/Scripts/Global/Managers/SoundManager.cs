using UnityEngine;
using System;
using System.Collections.Generic;

// 사운드 매니저 : Resources "Sounds/{그룹}/{이름}" 의 AudioClip 과 지금 재생 중인 사운드를 관리.
// BGM (이름이 "BGM" 으로 시작) 은 ConfigData.BGMOn, 효과음은 EFMOn 일 때만 재생.
[AddComponentMenu("Project/Global/Managers/SoundManager")]
public class SoundManager : MonoBehaviour
{
    private const string SOUND_RES_PATH = "Sounds/";
    private const string BGM_PREFIX = "BGM";
    // 한 번 재생하는 사운드가 재생 중으로 남는 시간 (초).
    private const float ONESHOT_DURATION = 1.0f;

    // 로드한 AudioClip (키 : "그룹/이름").
    private Dictionary<string, AudioClip> m_ClipDict = new Dictionary<string, AudioClip>();
    // 재생 중인 사운드와 남은 시간 (루프는 float.MaxValue).
    private Dictionary<string, float> m_PlayingDict = new Dictionary<string, float>();
    // 마지막으로 요청된 BGM (BGM 이 꺼져 있어도 기억해 두었다가 켜면 재생).
    private string m_CurrBGM = null;

    void Update()
    {
        List<string> endList = new List<string>();
        List<string> keys = new List<string>(m_PlayingDict.Keys);
        foreach( string key in keys )
        {
            float remainTime = m_PlayingDict[ key ];
            if( remainTime == float.MaxValue )
                continue;

            remainTime -= Time.deltaTime;
            if( remainTime <= 0f )
                endList.Add( key );
            else
                m_PlayingDict[ key ] = remainTime;
        }

        foreach( string key in endList )
            m_PlayingDict.Remove( key );
    }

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
        string key = MakeKey( sound );
        m_PlayingDict.Remove( key );

        if( key == m_CurrBGM )
            m_CurrBGM = null;
    }

    // BGM/효과음 설정이 바뀐 뒤 호출 : 꺼진 쪽은 멈추고, 켜진 BGM 은 다시 재생.
    public void UpdateSoundState()
    {
        List<string> keys = new List<string>(m_PlayingDict.Keys);
        foreach( string key in keys )
        {
            if( IsSoundOn( key ) == false )
                m_PlayingDict.Remove( key );
        }

        if( m_CurrBGM != null && IsSoundOn( m_CurrBGM ) )
            m_PlayingDict[ m_CurrBGM ] = float.MaxValue;
    }

    private void Play( PlayType playType, string key )
    {
        GetClip( key );

        if( IsBGM( key ) )
        {
            if( m_CurrBGM != null && m_CurrBGM != key )
                m_PlayingDict.Remove( m_CurrBGM );
            m_CurrBGM = key;
        }

        if( IsSoundOn( key ) == false )
            return;

        m_PlayingDict[ key ] = ( playType == PlayType.Loop ) ? float.MaxValue : ONESHOT_DURATION;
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
        return IsBGM( key ) ? DM.Inst.ConfigData.BGMOn : DM.Inst.ConfigData.EFMOn;
    }

    private static bool IsBGM( string key )
    {
        return key.Substring( key.IndexOf( '/' ) + 1 ).StartsWith( BGM_PREFIX );
    }

    private static string MakeKey( Enum sound )
    {
        return sound.GetType().Name + "/" + sound.ToString();
    }
}
