// Stand-in for the leaderboard service wrappers (ScoreUpload, RecordUIControl); a plain stand-in, no network: it records the uploads.
using System.Collections.Generic;
using UnityEngine;

public class ScoreUpload {
	static ScoreUpload i;
	static ScoreUpload () { Host.OnReset += () => i = null; }
	public static ScoreUpload Instance { get { return i ?? (i = new ScoreUpload()); } }
	public List<int> uploads = new List<int>();
	public void UploadScore (int modeId) { uploads.Add(modeId); }
}

public class RecordUIControl : MonoBehaviour {
	public int uploads;
	public void UploadScore () { uploads++; }
}
