using System;
using System.Xml.Serialization;

[Serializable]
public class EliteTargetGameData {
	[XmlIgnore] public DCAction<int> OnDailyBestScoreChange;

	public string bgId = "bg01";
	public int TotalScore { get; set; }
	public int BestScore { get; set; }
	public int dailyBest;
	public string dailyDate;

	// The daily best belongs to one Pacific-time day and reads 0 after that day's midnight.
	[XmlIgnore]
	public int DailyBestScore {
		get { return dailyDate == Today() ? dailyBest : 0; }
		set {
			dailyBest = value;
			dailyDate = Today();
			OnDailyBestScoreChange.doAction(value);
		}
	}

	static string Today () {
		return (DateTime.Now - DataClass.PDTDiff()).ToString("yyyy-MM-dd");
	}
}
