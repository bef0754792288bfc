// 씬 종류 (SceneManager.LaunchScene).
public enum SceneType
{
	None,
	LogoScene,
	StartScene,
	FriendScene,
	GameScene,
	ResultScene,
}
