/*
 * Checks that the sound switch mutes both audio sources, saves the setting as the "mute"
 * PlayerPrefs value and shows it again when settings reopen. Also checks that values written by
 * Save are read back by a new DataSave after the old one is destroyed.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SaveAndSoundTests : TestScene
{
	[Fact]
	public void SoundTurnsOffAndOnAndTheSettingsShowItWhenOpenedAgain()
	{
		Load("Main");
		Find<MenuStart>().ButtonConfig();
		Host.Run(1);
		AudioSource music = AudioController.Instance.musicSource;
		AudioSource rocket = AudioController.Instance.rocketSource;
		Assert.Equal("Sound: ON", Text("Sound"));
		Assert.True(music.isPlaying);

		Find<MenuConfig>().ButtonSound();
		Assert.Equal("Sound: OFF", Text("Sound"));
		// Muting stores 1, and unmuting later stores 0.
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
		Assert.True(music.mute && rocket.mute);

		Load("Main");
		Find<MenuStart>().ButtonConfig();
		Host.Run(1);
		Assert.Equal("Sound: OFF", Text("Sound"));

		Find<MenuConfig>().ButtonSound();
		Assert.Equal("Sound: ON", Text("Sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Assert.False(music.mute || rocket.mute);
	}

	[Fact]
	public void WhatSaveWroteComesBackInANewDataSave()
	{
		Load("Main");
		DataSave save = DataSave.Instance;
		save.coins 			= 120;
		save.highscore 		= 45;
		save.removeads 		= true;
		save.missionId 		= 3;
		save.missionGoal 	= 2;
		save.player 		= 2;
		save.rockets 		= new[] { true, true, false };
		save.Save();

		//The game's next start
		Object.DestroyImmediate(save.gameObject);
		Load("Main");
		DataSave loaded = DataSave.Instance;

		Assert.NotSame(save, loaded);
		Assert.Equal(new object[] { 120, 45, true, 3, 2, 2 }, new object[] { loaded.coins, loaded.highscore, loaded.removeads, loaded.missionId, loaded.missionGoal, loaded.player });
		Assert.Equal(new[] { true, true, false }, loaded.rockets);
	}
}
