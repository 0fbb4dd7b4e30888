/*
 * Demonstrates GUILayoutx.SelectionList with three fixed strings, applying a chosen skin each
 * OnGUI call, keeping the returned selection and logging double-clicked entries.
 */
using UnityEngine;

public class SelectionListTest : MonoBehaviour {
    string[] myList = {"First", "Second", "Third"};
    int currentSelection;
    public GUISkin skinWithListStyle;

    protected void OnGUI()  {
        GUI.skin = skinWithListStyle;
        currentSelection = GUILayoutx.SelectionList(currentSelection, myList, DoubleClickItem);
    }
    
    protected void DoubleClickItem(int index)  {
        Debug.Log("Clicked "+myList[index]);
    }
}
