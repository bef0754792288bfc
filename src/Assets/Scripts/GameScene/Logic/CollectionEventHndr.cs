/*
 * Decides what happens to one spawned collection item. A collision clears the one-shot drop-sound
 * flag and calls the sound method. TriggerEvent, told whether the item reached the gain area,
 * either grants experience and records the item in the player's collection with effects, missions
 * and sound, or plays the trash sound and records the other mission. Both paths destroy the
 * object. The generator sets the public fields right after adding this component.
 */
using UnityEngine;


[AddComponentMenu("Project/Scenes/GameScene/Logic/CollectionEventHndr")]
public class CollectionEventHndr : MonoBehaviour {
    
    // Prefab Collection Coin Type
    public CollectionType m_CollectionType;
    public CollectionItemType m_CollectionItemType;

    public GameObject m_GameSceneObj;
    public GameScene m_GameScene;

    // 중복 방지를 위한 Member Value
    public bool m_IsDropSoundPlay;

    //-----------------------------------------------------------
    #region Overriden Method

    void Start () {

    }

    void OnCollisionEnter(Collision other) {
        // 바닥이나 벽에 떨어졌을 경우 처리 : Play Sound
        if (m_IsDropSoundPlay) {        // for multi event action
            // Clearing the flag first means later bounces or contacts skip the sound call, so it
            // runs at most once per item, and only when the flag started true.
            m_IsDropSoundPlay = false;
            PlayDropCollSound();
        }
    }

    #endregion

    //-----------------------------------------------------------
    #region Public Method

    public void TriggerEvent(bool isGainArea) {
        // The caller decides the area; this component never checks its own position.
        if (isGainArea) {
            GainEventHndr();        
        } else {
            TrashEventHndr();
        }
    }

    #endregion

    //-----------------------------------------------------------
    #region Private Method

    private void PlayDropCollSound() {
        
    }

    void GainEventHndr() {
        CollectionData data = DM.Inst.GetCollectionData(m_CollectionType);
        if(data != null) {
            CollectionItemData iData = data.GetItemData(m_CollectionItemType);

            // The skill value, cast to int, scales the base score on top of itself: a score of 10
            // with a value of 2 gives 10 + 20 = 30, and a value of 0 leaves 10.
            int gainValue = iData.Score;

            // 초코를 모으면 경험치가 올라감(스킬 적용)
            gainValue += gainValue * (int)DM.Inst.PlayerData.SetSkill(GameEnum.Skill.GAIN_DUM_EXP);

            m_GameScene.EarnExp(gainValue);

            // AddCollection reports whether this single addition finished the set; only then do
            // the complete effect and the CompleteCollection mission fire, otherwise the per-item
            // effect is shown.
            bool isComplete = DM.Inst.PlayerData.AddCollection(m_CollectionType, m_CollectionItemType, 1);
            if (isComplete) {
                GL.Inst.EffectMgr.ShowEffect(EffectType.CollectionCompleteEffect, m_CollectionType);
                DM.Inst.PlayerData.SetMission(EventMissionType.CompleteCollection, 1);
            } else {
                GL.Inst.EffectMgr.ShowEffect(EffectType.CollectionEffect, m_CollectionType, m_CollectionItemType);
            }

            // add Mission_1
            DM.Inst.PlayerData.SetMission(EventMissionType.DropChocolateBox, 1);
            // sound
            GL.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GainCollection);
        }
        // Destroy runs even when no collection data was found, so a triggered item never stays in
        // the scene.
        Destroy(gameObject);
    }

    void TrashEventHndr() {
        // sound
        GL.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.TrashChocoBasic);
        // add Mission_2
        DM.Inst.PlayerData.SetMission(EventMissionType.Non_DropChocolateBox, 1);
        // The trash path grants no experience and leaves the collection untouched.
        Destroy(gameObject);
    }

    #endregion
}
