/*
 * Shows the mission label only while the controller flags the current mission complete and
 * missions remain; otherwise hides the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionComplete : MonoBehaviour {

	public Text labelText;


	private void Start () {

		MissionController mission = MissionController.Instance;

		if (!mission.isFinish) {
			gameObject.SetActive(mission.isComplete);
			labelText.text = mission.label;
		}
		else {
			gameObject.SetActive(false);
		}
	}
}
