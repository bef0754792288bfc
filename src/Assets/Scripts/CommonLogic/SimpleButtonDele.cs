/*
 * Turns pointer events from a UIButton on the same GameObject into one click callback. A PRESS
 * arms the click and plays m_ButtonClickSoundType unless it is None, a MOVE or MOVE_OFF disarms
 * it, and a RELEASE or TAP calls m_OnButtonClick only while it is armed.
 */
using UnityEngine;

[AddComponentMenu("Project/ETC/SimpleLogic/SimpleButtonDele")] 
public class SimpleButtonDele : MonoBehaviour
{
    public System.Action m_OnButtonClick;
    public GlobalSound m_ButtonClickSoundType;
    /// <summary>
    /// Armed by PRESS and cleared by move events and by a fired click, so PRESS, RELEASE, TAP gives
    /// one callback, and PRESS, MOVE, RELEASE gives none.
    /// </summary>
    private bool m_ButtonPressed;
	void Start ()
    {
        UIButton tButton = gameObject.GetComponent<UIButton>();
        if (tButton != null)
        {
            tButton.SetInputDelegate(ButtonDele);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void ButtonDele(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF)
        {
            m_ButtonPressed = false;
        }

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            m_ButtonPressed = true;
            
            if(m_ButtonClickSoundType != GlobalSound.None)
            {
                GL.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, m_ButtonClickSoundType);
            }
        }

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (!m_ButtonPressed)
            {
                return;
            }
            
            m_ButtonPressed = false;
            
            if (m_OnButtonClick != null)
            {
                m_OnButtonClick();
            }
        }
    }
}
