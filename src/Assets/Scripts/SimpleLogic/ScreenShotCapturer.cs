/*
 * Takes a screenshot as soon as the component starts, then polls every 0.1 s for the file under
 * persistentDataPath. The bytes are read only after two consecutive polls see the same nonzero
 * length. The file is then deleted, m_Delegate gets the bytes and the component removes itself.
 */
using UnityEngine;
using System.IO;

#region To add in inspector
[AddComponentMenu("Project/ETC/SimpleLogic/ScreenShotCapturer")]
#endregion
public class ScreenShotCapturer : MonoBehaviour {
	private const float CHECKFILE_INTERVAL = 0.1f;
	public System.Action<byte[]> m_Delegate;
	public bool m_ShowLoadingUI;

	private string m_TempFilePath;
	private string m_TempFileName;
	private float m_CheckFileDuration;

	private long m_PrevFileSize;
	
	void Start() {
		m_CheckFileDuration = 0.0f;
		m_PrevFileSize = 0;
		StartCaptureScreenShot();
	}

	void Update() {
		CheckScreenShot();
	}
	
	void StartCaptureScreenShot() {
		m_TempFilePath = Application.persistentDataPath + "/";
		m_TempFileName = DM.Inst.MakePlayerGUID();
		// Mobile captures get the bare file name and others get the full path, but the poll always
		// looks under persistentDataPath.
		if (GL.Inst.IsAndroid() || GL.Inst.IsIPhone()) {
			Application.CaptureScreenshot(m_TempFileName);
		} else {
			Application.CaptureScreenshot(m_TempFilePath + m_TempFileName);
		}
	}

	void CheckScreenShot() {
		m_CheckFileDuration += Time.deltaTime;
		if (m_CheckFileDuration < CHECKFILE_INTERVAL) {
			return;
		} else {
			// Subtracting instead of zeroing keeps the leftover time, yet at most one poll runs
			// per frame.
			m_CheckFileDuration -= CHECKFILE_INTERVAL;
		}

		byte[] data = null;
		FileInfo capturedScreenShot = new FileInfo(m_TempFilePath + m_TempFileName);
		if (capturedScreenShot.Exists) {
			if (m_ShowLoadingUI) GL.Inst.LoadingUI.Show(true);
			
			FileStream stream = new FileStream(m_TempFilePath + m_TempFileName, FileMode.Open, FileAccess.Read);
			// when screenshot taken, stream.FileLength grows by time.
			// so, only when fileLength isn't changed, file would be saved successfully.
			if (m_PrevFileSize == 0) {
				// A file seen at length 0 keeps this branch taken. For lengths of 4000, 9000 and
				// 9000, the read happens on the third poll.
				m_PrevFileSize = stream.Length;
				GL.Inst.DebugLog("ScreenShotCapturer::CheckScreenShot(Length):" + m_PrevFileSize);
				stream.Close();
				return;
			} else {
				if (m_PrevFileSize != stream.Length) {
					m_PrevFileSize = stream.Length;
					GL.Inst.DebugLog("ScreenShotCapturer::CheckScreenShot(Length):" + m_PrevFileSize);
					stream.Close();
					return;
				}
			}

			data = new byte[stream.Length];
			stream.Read(data, 0, data.Length);
			stream.Close();
			capturedScreenShot.Delete();

			if (m_Delegate != null) m_Delegate(data);
			// Only this component is destroyed, not its GameObject, which stops the polling.
			Destroy(this);
		}
	}
}
