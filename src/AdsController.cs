/*
 * Keeps one persistent ad controller and turns a finished rewarded video into coins.
 * ShowAdsRewarded hands OnRewardedFinish to the ad service as its callback, and a watched video
 * adds reward to DataSave's coins and saves at once.
 */
using UnityEngine;

public class AdsController : MonoBehaviour 
{
	
	#region Instance
	public static AdsController Instance;
	#endregion
	
	#region Public Vars
	public int reward;
	#endregion
	
	#region Awake
	//------------------------------------------------------------------
	void Awake()
	{
		// A later copy destroys its own object, so Instance stays the first one.
		if(Instance)
			DestroyImmediate(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}
	}
	#endregion
	
	#region Rewarded
	//------------------------------------------------------------------
	public bool HasRewarded()
	{
		return AdService.IsRewardedReady();
	}
	
	//------------------------------------------------------------------
	public void ShowAdsRewarded()
	{
		AdService.ShowRewarded(OnRewardedFinish);
	}
	
	//------------------------------------------------------------------
	private void OnRewardedFinish(bool watched)
	{
		//Only a video played to the end pays
		if(watched)
		{
			DataSave.Instance.coins += reward;
			DataSave.Instance.Save();
		}
	}
	#endregion
}
