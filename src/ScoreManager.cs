/*
 * Holds the running score and shows it on an optional text mesh. It also spawns floating point
 * labels in front of the camera and records finished runs in a ten-place high-score table kept in
 * PlayerPrefs.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	
	public GameObject _TextObject;
	public int _Score;
	public Camera _MainCamera;
	public GameObject _ScoreIndicatorPrefab;
	public Equalizer _Equalizer;
	int miDifficulty;
	
	// Use this for initialization
	void Start () {
		miDifficulty = PlayerPrefs.GetInt("Difficulty");
	}
	
	public void addScore(int pScore)
	{
		// The score never drops below zero: 150 plus -400 gives 0, not -250.
		if(_Score + pScore < 0)
		{
			_Score = 0;
		}
		else
		{
			_Score += pScore;
		}
		// if there is an Indicator
		if(_TextObject != null)
		{
			_TextObject.GetComponent<TextMesh>().text = "" + _Score;
		}
	}
	
	// Indicacate the points ( temporary )
	public void doAnimatedText(string pPoints, Color pTextColor, Vector3 pos)
	{
		// Without a camera, the label is placed at pos from the origin and keeps its prefab text
		// and color.
		GameObject go = Instantiate(_ScoreIndicatorPrefab, (_MainCamera != null ? _MainCamera.transform.position : Vector3.zero) + pos, Quaternion.identity) as GameObject;
		
		// if there is a camera
		if(_MainCamera != null)
		{
			go.transform.parent = _MainCamera.transform;

			go.GetComponent<TextMesh>().text = pPoints;
			go.GetComponent<TextMesh>().renderer.material.color = pTextColor;
		}
	}
	
	// saving the high score as of now
	public void saveScoreForTrack()
	{
		int currentScore = _Score;
			
		if(currentScore == 0){return;}
		
		string songName = _Equalizer.GetSongName(); 
			
		int newRank = 11; 
		bool bFound = false;
			
		// Rank 1 is the highest. The first slot whose stored value is at or below the score wins,
		// so ties go ahead of older entries and empty slots read as 0. With slots 900, 500 and
		// 300, a score of 500 takes rank 2.
		for(int i = 1; i<=10; i++)
		{
			int th = PlayerPrefs.GetInt("HighScoreValue_"+i);
			if((currentScore >= th) && (bFound == false))
			{
				bFound = true;
				newRank = i; 
				break;
			}
		}
			
		if((bFound) && (newRank <= 10))
		{
			// Entries from newRank to 9 each move down one place, and the old tenth entry is
			// dropped.
			for(int i = 10; i >newRank; i--)
			{
				string s1 = PlayerPrefs.GetString("HighScoreTrack_"+(i-1));
				int v1 = PlayerPrefs.GetInt("HighScoreValue_"+(i-1));
				
				PlayerPrefs.SetString("HighScoreTrack_"+i, s1);
				PlayerPrefs.SetInt("HighScoreValue_"+i, v1);
			}
			PlayerPrefs.SetString("HighScoreTrack_"+newRank, songName);
			PlayerPrefs.SetInt("HighScoreValue_"+newRank, currentScore);
			PlayerPrefs.Save();
		}
	}
}
