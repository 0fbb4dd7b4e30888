using System;
using System.IO;
using UnityEngine;

// A file chooser drawn in OnGUI: starts in the working folder, goes up and into folders, lists the
// files matching SelectionPattern and hands the chosen file's path (null when cancelled) to its callback.
public class FileBrowser
{
	public delegate void FinishedCallback(string path);

	protected Rect m_screenRect;
	protected string m_name;
	protected FinishedCallback m_callback;
	protected string m_currentDirectory, m_listedDirectory;
	protected string m_selectionPattern = "*";
	protected Texture2D m_directoryImage, m_fileImage;
	protected GUIContent[] m_directories, m_files;
	protected int m_selectedDirectory = -1, m_selectedFile = -1;

	public string SelectionPattern
	{
		get { return m_selectionPattern; }
		set { m_selectionPattern = value; m_listedDirectory = null; }
	}

	public Texture2D DirectoryImage
	{
		get { return m_directoryImage; }
		set { m_directoryImage = value; m_listedDirectory = null; }
	}

	public Texture2D FileImage
	{
		get { return m_fileImage; }
		set { m_fileImage = value; m_listedDirectory = null; }
	}

	public FileBrowser(Rect screenRect, string name, FinishedCallback callback)
	{
		m_screenRect = screenRect;
		m_name = name;
		m_callback = callback;
		m_currentDirectory = Directory.GetCurrentDirectory();
	}

	public void OnGUI()
	{
		if (m_listedDirectory != m_currentDirectory)
			readDirectory();
		GUILayout.BeginArea(m_screenRect);
		GUILayout.Label(m_name);
		GUILayout.Label(m_currentDirectory);
		GUILayout.BeginHorizontal();
		DirectoryInfo parent = Directory.GetParent(m_currentDirectory);
		if (parent != null && GUILayout.Button("Up"))
			m_currentDirectory = parent.FullName;
		if (GUILayout.Button("Cancel"))
			m_callback(null);
		if (m_selectedFile >= 0 && GUILayout.Button("Select"))
			fileDoubleClicked(m_selectedFile);
		GUILayout.EndHorizontal();
		m_selectedDirectory = GUILayoutx.SelectionList(m_selectedDirectory, m_directories, directoryDoubleClicked);
		m_selectedFile = GUILayoutx.SelectionList(m_selectedFile, m_files, fileDoubleClicked);
		GUILayout.EndArea();
	}

	protected void directoryDoubleClicked(int index)
	{
		m_currentDirectory = Path.Combine(m_currentDirectory, m_directories[index].text);
	}

	protected void fileDoubleClicked(int index)
	{
		m_callback(Path.Combine(m_currentDirectory, m_files[index].text));
	}

	// The lists follow the current folder on the next pass, so a pass that changes it ends on the old lists.
	protected void readDirectory()
	{
		m_listedDirectory = m_currentDirectory;
		m_directories = contentsOf(Directory.GetDirectories(m_currentDirectory), m_directoryImage);
		m_files = contentsOf(Directory.GetFiles(m_currentDirectory, m_selectionPattern), m_fileImage);
		m_selectedDirectory = m_selectedFile = -1;
	}

	protected static GUIContent[] contentsOf(string[] paths, Texture2D image)
	{
		Array.Sort(paths, StringComparer.Ordinal);
		return Array.ConvertAll(paths, path => new GUIContent(Path.GetFileName(path), image));
	}
}
