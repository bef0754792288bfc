/// <summary>
/// Kinds of theme effect: a special coin drop and heart time.
/// </summary>
public enum ThemeEffectType
{
	DropSpecialCoin,
	HeartTime,
}
