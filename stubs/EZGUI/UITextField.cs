// Stand-in for EZ GUI's UITextField: a text box holding its text (shown by the host's "show").
using UnityEngine;

public class UITextField : AutoSpriteControlBase, IHostText
{
	public string HostText { get { return Text; } }
}
