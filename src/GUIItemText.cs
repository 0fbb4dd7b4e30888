/*
 * A text item of a screen; its GUIText is read and written through guiText.
 */
using UnityEngine;

public class GUIItemText : GUIItem
{
}
