// Stand-in for EZ GUI's IUIObject: what a control is to the input code (POINTER_INFO.targetObj).
using UnityEngine;

public interface IUIObject
{
	GameObject gameObject { get; }
}
