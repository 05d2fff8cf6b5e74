/*
 * Exercises the level selection screen, its sound setup and the screen-position helper by loading
 * scenes through Game, stepping them with Scenes.Run and reading scene objects and PlayerPrefs.
 * Lock and selection state is read from the first and second child of each "Level" object, so the
 * checks depend on that child order.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests
{
	static bool Locked(int level) => GameObject.Find("Level" + level).transform.GetChild(0).gameObject.activeSelf;
	static bool Selected(int level) => GameObject.Find("Level" + level).transform.GetChild(1).gameObject.activeSelf;

	[Fact]
	public void FreshStartOpensLevelZeroAndATapOnALockedLevelShowsTheDialog()
	{
		Game.Load("LevelSelection");
		Scenes.Run(0.02f);
		// After a fresh load, only level 0 is open; levels 1 and 2 show their lock marker.
		Assert.Equal((false, true, true), (Locked(0), Locked(1), Locked(2)));
		Assert.True(Selected(0));
		var ui = Game.Get<SelectionUI>("LevelSelection");

		// Sending the message reaches the same handler that a button tap would call, and 2 is a
		// locked level.
		ui.gameObject.SendMessage("LevelBPressed", 2);
		Assert.True(ui.LockDialog.activeSelf);
		Assert.True(ui.GameSounds.ButtonAudioSource.isPlaying);
		// A locked tap leaves both the highlight and the stored levelNo at level 0.
		Assert.Equal((true, false), (Selected(0), Selected(2)));
		Assert.Equal(0, PlayerPrefs.GetInt("levelNo"));

		ui.OkUnlockDialog();
		Assert.False(ui.LockDialog.activeSelf);
	}

	[Fact]
	public void TappingAnOpenLevelStoresItAndTheButtonsLoadTheirScenes()
	{
		Game.Load("LevelSelection");
		// This is set before the scene first runs, so it is already stored when the screen reads
		// it; levels below 2 then open, which makes level 1 selectable.
		PlayerPrefs.SetInt("levelLockFrom", 2);
		Scenes.Run(0.02f);
		var ui = Game.Get<SelectionUI>("LevelSelection");

		ui.LevelBPressed(1);
		Assert.Equal((false, true), (Selected(0), Selected(1)));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("levelNo"), GameConstants.LevelNo));

		ui.NextClick();
		Assert.True(ui.Loading.activeSelf);
		Assert.Equal("GamePlay", Application.loadedLevelName);

		// The reload passes false and then expects level 1 still selected, so the stored choice
		// must survive that reload.
		Game.Load("LevelSelection", false);
		Scenes.Run(0.02f);
		Assert.True(Selected(1));
		Game.Get<SelectionUI>("LevelSelection").HomeClick();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SoundsGetASourceForEachAssignedClip()
	{
		Game.Load("LevelSelection");
		var sounds = Game.Get<SoundController>("GameSounds");
		var horn = sounds.HornAudioSource = sounds.gameObject.AddComponent<AudioSource>();
		Scenes.Run(0.02f);
		Assert.Same(sounds.ButtonAudioClip, sounds.ButtonAudioSource.clip);
		Assert.Same(sounds.GateAudioClip, sounds.GateAudioSource.clip);
		Assert.False(sounds.ButtonAudioSource.isPlaying);
		Assert.Equal((0.3f, true), (sounds.policeSirenAudioSource.volume, sounds.policeSirenAudioSource.loop));
		Assert.Same(horn, sounds.HornAudioSource);
	}

	[Fact]
	public void NormalViewPosTurnsAScreenFractionIntoPixels()
	{
		// With a 1920 by 1080 screen, (0.5, 0.25) becomes (0.5 × 1920, 0.25 × 1080) = (960, 270).
		Screen.SetResolution(1920, 1080, true);
		var pos = ViewPositionHelper.NormalViewPos(new Vector2(0.5f, 0.25f));
		Assert.Equal((960f, 270f), (pos.x, pos.y));
	}
}
