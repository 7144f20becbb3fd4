/*
 * Fills the mission panel at start from the controller's current mission, or shows only the finish
 * label with the background hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionBox : MonoBehaviour {

	public Text titleText;
	public Text labelText;
	public Text countText;
	public Image bg;

	private MissionController mission;


	private void Start () {

		mission = MissionController.Instance;

		mission.NextMission();
		if (!mission.isFinish) {
			titleText.text = "MISSION " + (mission.now + 1) + "/" + mission.total;
			labelText.text = mission.label;
			// A target of 10 with 3 done shows "7 TO NEXT".
			countText.text = (mission.targetGoal - mission.currentGoal) + " TO NEXT";

			bg.gameObject.SetActive(true);
		}
		else {
			titleText.text = mission.label;
			labelText.text = string.Empty;
			countText.text = string.Empty;

			bg.gameObject.SetActive(false);
		}
	}
}
