// The high-score table: ten rows of names and scores on the score screen.
using UnityEngine;

public static class ScoreScene
{
	public static void Build()
	{
		global::Build.Camera("Main Camera", -6);
		ScreenManager manager = global::Build.Screens("ScoreMenuItemManager");
		ScoreMenuItemManager score = global::Build.Screen<ScoreMenuItemManager>(manager, "ScoreMenuItemManager");
		global::Build.Button(score, "BackButton", 0.1f, 0.9f);
		score._TrackNames = new GUIText[10];
		score._TrackScore = new GUIText[10];
		for (int i = 0; i < 10; i++) {
			// Rows step 0.07 down from 0.85, so Track10 and Score10 sit at 0.22. Names are at x
			// 0.2 and scores at x 0.75, and index i in both arrays is row i + 1.
			float y = 0.85f - 0.07f * i;
			score._TrackNames[i] = global::Build.Obj("Track" + (i + 1), score.transform, 0.2f, y).AddComponent<GUIText>();
			score._TrackScore[i] = global::Build.Obj("Score" + (i + 1), score.transform, 0.75f, y).AddComponent<GUIText>();
		}
	}
}
