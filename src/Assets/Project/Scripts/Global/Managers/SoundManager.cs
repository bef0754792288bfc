/*
 * Plays sounds named by enum values. Each value maps to the key "EnumTypeName/ValueName", which is
 * loaded once from Resources under Sounds/ and cached. Each clip gets one AudioSource on this
 * object, created on first play and reused after that. A key whose name part starts with BGM
 * counts as background music: playing one records it as the current BGM and first stops every
 * playing BGM source. UpdateSoundState stops whatever the ConfigData switches now forbid, and
 * restarts the recorded BGM when music is on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 사운드 매니저 : Resources "Sounds/{그룹}/{이름}" 의 AudioClip 을 사운드마다 AudioSource 하나로 재생.
// BGM (이름이 "BGM" 으로 시작) 은 ConfigData.BGMOn, 효과음은 EFMOn 일 때만 재생. BGM 은 한 번에 하나.
[AddComponentMenu("Project/Global/Managers/SoundManager")]
public class SoundManager : MonoBehaviour
{
    private const string SOUND_RES_PATH = "Sounds/";
    private const string BGM_PREFIX = "BGM";

    // 로드한 AudioClip (키 : "그룹/이름").
    private Dictionary<string, AudioClip> m_ClipDict = new Dictionary<string, AudioClip>();

    // 마지막으로 요청된 BGM (BGM 이 꺼져 있어도 기억, 다시 켜면 재생).
    private string m_BGMKey = null;

    // 공용 사운드 AudioClip 로드.
    public void MakeGlobalSoundList()
    {
        // Loads every GlobalSound clip ahead of use, skipping None; this only fills the cache and
        // plays nothing.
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
        // Compares against the clip's name, which is the value name without its group folder,
        // rather than against the full key.
        StopPlaying( clipName => clipName == sound.ToString() );
    }

    // BGM/효과음 설정이 바뀐 뒤 호출.
    public void UpdateSoundState()
    {
        // Clip names have no '/', so IsSoundOn tests the whole name for the BGM prefix.
        StopPlaying( clipName => IsSoundOn( clipName ) == false );

        if( m_BGMKey != null && DM.Inst.ConfigData.BGMOn )
        {
            // FindSource gives null when this BGM never got a source, for example because music
            // was off when it was requested, and Play then creates one.
            AudioSource bgmSource = FindSource( GetClip( m_BGMKey ) );
            if( bgmSource == null || bgmSource.isPlaying == false )
                Play( PlayType.Loop, m_BGMKey );
        }
    }

    private void Play( PlayType playType, string key )
    {
        if( IsBGM( key ) )
        {
            // The key is recorded before the on/off check, so a BGM requested while music is off
            // can start later through UpdateSoundState.
            m_BGMKey = key;
            // IsBGM receives clip names here; since they have no '/', it checks them from their
            // first character.
            StopPlaying( IsBGM );
        }

        if( IsSoundOn( key ) == false )
            return;

        AudioClip clip = GetClip( key );
        AudioSource clipSource = FindSource( clip );
        if( clipSource == null )
        {
            // One source per clip: a one-shot replays on the same source, and a looped sound
            // played again restarts from its beginning.
            clipSource = gameObject.AddComponent<AudioSource>();
            clipSource.clip = clip;
        }

        if( playType == PlayType.OneShot )
        {
            clipSource.PlayOneShot( clip );
        }
        else
        {
            clipSource.loop = true;
            clipSource.Play();
        }
    }

    // 재생 중인 사운드 중 AudioClip 이름이 조건에 맞는 것을 정지.
    private void StopPlaying( Predicate<string> match )
    {
        foreach( AudioSource source in GetComponents<AudioSource>() )
        {
            if( source.isPlaying && match( source.clip.name ) )
                source.Stop();
        }
    }

    private AudioSource FindSource( AudioClip clip )
    {
        foreach( AudioSource source in GetComponents<AudioSource>() )
        {
            if( source.clip == clip )
                return source;
        }
        return null;
    }

    private AudioClip GetClip( string key )
    {
        AudioClip clip;
        if( m_ClipDict.TryGetValue( key, out clip ) == false )
        {
            clip = Resources.Load( SOUND_RES_PATH + key, typeof( AudioClip ) ) as AudioClip;
            // A failed load is cached too, as null, so each path goes to Resources at most once.
            m_ClipDict.Add( key, clip );
        }
        return clip;
    }

    // key : "그룹/이름" 또는 AudioClip 이름.
    private bool IsSoundOn( string key )
    {
        return IsBGM( key ) ? DM.Inst.ConfigData.BGMOn : DM.Inst.ConfigData.EFMOn;
    }

    private static bool IsBGM( string key )
    {
        // IndexOf gives -1 when there is no '/', so the whole string is tested:
        // "GameSceneSound/BGMHeartTime" and "BGMHeartTime" both count as BGM.
        return key.Substring( key.IndexOf( '/' ) + 1 ).StartsWith( BGM_PREFIX );
    }

    private static string MakeKey( Enum sound )
    {
        // The enum's type name becomes the folder: GameSceneSound.Shake gives
        // "GameSceneSound/Shake".
        return sound.GetType().Name + "/" + sound.ToString();
    }
}
