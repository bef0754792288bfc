// Stand-in for EZ GUI's SimpleSprite: a sprite showing one texture area (held, not drawn).
public class SimpleSprite : SpriteRoot
{
}
