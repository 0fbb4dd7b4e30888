/*
 * Lays out IMGUI selection lists: each overload draws one row per entry and returns the possibly
 * updated selected index, and the shorter overloads forward to the two full versions for
 * GUIContent and string arrays. It must be called from OnGUI on every event, because the same loop
 * handles mouse input on MouseDown and drawing on Repaint. A single click selects a row; a double
 * click runs the optional callback with that row's index.
 */
using System;
using UnityEngine;

// Works like GUILayout but with ready to use Selection List
public class GUILayoutx  {
    // A default left-aligned text style with a workable height

    private static GUIStyle m_centredText;
    
    /// <summary>
    /// Created on first use and then cached: a copy of the skin's label style, left-aligned and
    /// given the button's fixed height, so later changes to GUI.skin do not reach it.
    /// </summary>
    private static GUIStyle CentredText  {
           get  {
                   if (m_centredText == null)  {
                           m_centredText = new GUIStyle(GUI.skin.label);
                           m_centredText.alignment = TextAnchor.MiddleLeft;
                           m_centredText.fixedHeight = GUI.skin.button.fixedHeight;
                   }
                   return m_centredText;
           }
    }
    
    public static int SelectionList(int selected, GUIContent[] list)  {
        return SelectionList(selected, list, CentredText, null);
    }
    
    public static int SelectionList(int selected, GUIContent[] list, GUIStyle elementStyle)  {
        return SelectionList(selected, list, elementStyle, null);
    }

    
    public static int SelectionList(int selected, GUIContent[] list,   DoubleClickCallback callback)  {
        return SelectionList(selected, list, CentredText, callback);
    }

    public delegate void DoubleClickCallback(int index);
    
    public static int SelectionList(int selected, GUIContent[] list, GUIStyle elementStyle, DoubleClickCallback callback)  {
        
        for (int i = 0; i < list.Length; i++)  {
            // GetRect reserves the row on every event type, so the layout pass and later passes
            // agree on row positions.
            Rect pos = GUILayoutUtility.GetRect(list[i], elementStyle);
            bool isOver  = pos.Contains(Event.current.mousePosition);
            // Use consumes the click so no other control reacts; the caller must keep the returned
            // index, since the argument is passed by value.
            if (isOver && Event.current.type == EventType.MouseDown && Event.current.clickCount == 1)  {
                selected = i;
                Event.current.Use();
            }  
            else if (isOver && callback!=null && Event.current.type == EventType.MouseDown && Event.current.clickCount == 2)  {
                callback(i);
                Event.current.Use();
            }
            else if (Event.current.type == EventType.Repaint) {
                // Hover comes from isOver and the on state marks the selected row; a selected of
                // -1 or past the end highlights nothing.
                elementStyle.Draw(pos, list[i], isOver, false, i==selected, false);
            }
        }
        return selected;
    }
    
    public static int SelectionList(int selected, string[] list)  {
        return SelectionList(selected, list, CentredText, null);
    }

    public static int SelectionList(int selected, string[] list, GUIStyle elementStyle)  {
        return SelectionList(selected, list, elementStyle, null);
    }

    public static int SelectionList(int selected, string[] list,   DoubleClickCallback callback)  {
        return SelectionList(selected, list, CentredText, callback);
    }

    public static int SelectionList(int selected, string[] list, GUIStyle elementStyle, DoubleClickCallback callback)  {
        for (int i = 0; i < list.Length; i++)  {
            Rect pos = GUILayoutUtility.GetRect(new GUIContent(list[i]), elementStyle);
            bool isOver  = pos.Contains(Event.current.mousePosition);
            if (isOver && Event.current.type == EventType.MouseDown && Event.current.clickCount == 1)  {
                selected = i;
                Event.current.Use();
            }  
			else if (isOver && callback!=null && Event.current.type == EventType.MouseDown && Event.current.clickCount == 2)  {
				Debug.Log("Works !");
                callback(i);
                Event.current.Use();
            }
            else if (Event.current.type == EventType.Repaint) {
                elementStyle.Draw(pos, list[i], isOver, false, i==selected, false);
            }
        }
        return selected;
    }
}
