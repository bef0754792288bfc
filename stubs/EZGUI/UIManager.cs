// Stand-in for EZ GUI's UIManager: the singleton holding blockInput (while set, controls refuse taps).
using UnityEngine;

public class UIManager : MonoBehaviour
{
	private static UIManager s_Instance;

	public bool blockInput;

	public static UIManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new GameObject("UIManager").AddComponent<UIManager>();
			}
			return s_Instance;
		}
	}

	public static bool Exists()
	{
		return s_Instance != null;
	}
}
