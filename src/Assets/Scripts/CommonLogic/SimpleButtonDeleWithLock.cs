/*
 * A button component that holds a UI-wide input lock while it is pressed and plays an optional
 * click sound on press. On release or tap it runs m_OnButtonClick, but only if the press was not
 * cancelled first. A press is cancelled by a MOVE or MOVE_OFF event, or by Update once the button
 * has been held past LOCK_INTERVAL. Any cancel also releases the lock.
 */
using UnityEngine;

[AddComponentMenu("Project/ETC/SimpleLogic/SimpleButtonDeleWithLock")] 
public class SimpleButtonDeleWithLock : MonoBehaviour
{
    public delegate void OnButtonClick();

    private const float LOCK_INTERVAL = 1.0f;

    public OnButtonClick m_OnButtonClick;
    public GlobalSound m_ButtonClickSoundType;
    /// <summary>
    /// This flag decides whether a release still counts as a click, and it also keeps the lock
    /// timer in Update running.
    /// </summary>
    private bool m_ButtonPressed;
    private float m_LockDuration;

    void Start ()
    {
        UIButton tButton = gameObject.GetComponent<UIButton>();
        if (tButton != null)
        {
            tButton.SetInputDelegate(ButtonDele);
        }

        m_LockDuration = 0f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(m_ButtonPressed)
        {
            CheckBlockInput();
        }
        else
        {
            // Resetting the timer while not pressed gives every new press a full LOCK_INTERVAL
            // window.
            m_LockDuration = 0f;
        }
	}

    // 눌린 채로 꺼지거나 파괴되면 Update 가 멈추므로 입력 잠금을 여기서 푼다.
    void OnDisable()
    {
        if (m_ButtonPressed)
        {
            m_ButtonPressed = false;
            UIManager.instance.blockInput = false;
        }
    }

    private void ButtonDele(ref POINTER_INFO ptr)
    {
        // A drag or a slide off the button clears the pressed flag, so the RELEASE that follows
        // only lifts the lock and does not fire the callback.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF)
        {
            UIManager.instance.blockInput = false;
            m_ButtonPressed = false;
        }
        
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            UIManager.instance.blockInput = true;
            m_ButtonPressed = true;

            if(m_ButtonClickSoundType != GlobalSound.None)
            {
                GL.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, m_ButtonClickSoundType);
            }
        }

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            UIManager.instance.blockInput = false;

            // The flag is already false here after a move or a timeout. For example, a 1.2 s hold
            // is cleared at just over 1.0 s, so the release fires nothing.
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

    private void CheckBlockInput()
    {
        m_LockDuration += Time.deltaTime;

        // The test is strictly greater than, so the lock lasts just over one second of accumulated
        // frame time.
        if(m_LockDuration > LOCK_INTERVAL)
        {
            m_ButtonPressed = false;
            UIManager.instance.blockInput = false;
        }
    }
}
