/*
 * Keeps one mission tracker that survives scene loads. It reads the mission list from "_missions"
 * and restores the mission index and progress from DataSave. NextMission loads the label, goal and
 * type for the current index. SendProgress takes the finished match's stats from GameController
 * and updates progress by mission type. It then either saves that progress or completes the
 * mission, which advances and saves the index.
 */
using UnityEngine;

public class MissionController : MonoBehaviour {

	public static MissionController Instance;

	#pragma warning disable 0649

	[HideInInspector]
	public int total;
	[HideInInspector]
	public int now;
	[HideInInspector]
	public string label;
	[HideInInspector]
	public int currentGoal;
	[HideInInspector]
	public int targetGoal;
	[HideInInspector]
	public bool isComplete;
	[HideInInspector]
	public bool isFinish;

	private DataJSON json;
	private string typeMission;
	private int points;
	private int coins;
	private int time;

	private int laser;
	private int satellite;
	private int meteor;

	#pragma warning restore 0649


	private void Awake () {

		// A second copy destroys itself, so Instance stays the first one.
		if (Instance)
			DestroyImmediate(gameObject);
		else {
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}

		json = new DataJSON("_missions");
		// total counts the entries in the first array of the mission data.
		total = json.data[0].Count;
		now = DataSave.Instance.missionId;
		currentGoal = DataSave.Instance.missionGoal;

		NextMission();
	}

	public void NextMission () {

		// Past the last mission only isFinish and label change; the goal and type keep the last
		// mission's values.
		if (now >= total) {
			isFinish = true;
			label = "All completed missions";
		}
		else {
			isComplete = false;
			label = json.data[0][now]["label"];
			targetGoal = json.data[0][now]["goal"].AsInt;
			typeMission = json.data[0][now]["type"];
		}
	}

	public void SendProgress () {

		points = GameController.Instance.points;
		coins = GameController.Instance.matchCoins;
		time = (int)GameController.Instance.time;

		laser = GameController.Instance.obstacleLaser;
		satellite = GameController.Instance.obstacleSatellite;
		meteor = GameController.Instance.obstacleMeteor;

		// "_all" types add the match's value to the saved progress. "_one" types count only a
		// single match that reaches the goal: with score_one and a goal of 500, 420 points gives 0
		// and 600 gives 600, which completes it. An unknown type leaves progress unchanged.
		if (typeMission == "game") {
			currentGoal++;
		}
		else if (typeMission == "score_all") {
			currentGoal += points;
		}
		else if (typeMission == "score_one") {
			currentGoal = 0;
			if (points >= targetGoal) {
				currentGoal = points;
			}
		}
		else if (typeMission == "coin_all") {
			currentGoal += coins;
		}
		else if (typeMission == "coin_one") {
			currentGoal = 0;
			if (coins >= targetGoal) {
				currentGoal = coins;
			}
		}
		else if (typeMission == "time_all") {
			currentGoal += time;
		}
		else if (typeMission == "time_one") {
			currentGoal = 0;
			if (time >= targetGoal) {
				currentGoal = time;
			}
		}
		else if (typeMission == "laser_all") {
			currentGoal += laser;
		}
		else if (typeMission == "laser_one") {
			currentGoal = 0;
			if (laser >= targetGoal) {
				currentGoal = laser;
			}
		}
		else if (typeMission == "satellite_all") {
			currentGoal += satellite;
		}
		else if (typeMission == "satellite_one") {
			currentGoal = 0;
			if (satellite >= targetGoal) {
				currentGoal = satellite;
			}
		}
		else if (typeMission == "meteor_all") {
			currentGoal += meteor;
		}
		else if (typeMission == "meteor_one") {
			currentGoal = 0;
			if (meteor >= targetGoal) {
				currentGoal = meteor;
			}
		}

		// Progress is saved here only when the goal is not reached; completion saves its own
		// reset.
		if (currentGoal >= targetGoal)
			MissionComplete();
		else {
			DataSave.Instance.missionGoal = currentGoal;
			DataSave.Instance.Save();
		}
	}

	private void MissionComplete () {

		GAController.Instance.Click("MissionComplete", now);

		currentGoal = 0;
		points = 0;
		coins = 0;
		time = 0;

		laser = 0;
		satellite = 0;
		meteor = 0;

		// Stores the next index with zero progress, and isComplete stays true until NextMission
		// runs again.
		now++;
		DataSave.Instance.missionId = now;
		DataSave.Instance.missionGoal = 0;
		DataSave.Instance.Save();
		isComplete = true;

		if (now >= total) {
			GAController.Instance.Click("CompleteAllMissions", 0);
			GameCenter.Instance.SetAchievements(15);
		}
	}
}
