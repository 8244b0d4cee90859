using UnityEngine;

/// <summary>
/// What a Unity Button's OnClick holds: the handler it calls and the argument it sends. The host
/// presses it only while it is shown.
/// </summary>
public class ButtonClick : MonoBehaviour
{
	public MonoBehaviour handler;
	public string arg;
}
