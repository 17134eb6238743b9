/*
 * Checks the state after start-up: the game and the player sprite exist, the balance asset is
 * loaded (sleep has id 3), the train music plays, and "scene1" is the loaded level.
 */
using UnityEngine;
using Xunit;

[Collection("world")]
public class StartTests
{
	[Fact]
	public void Start_joins_the_game_and_plays_the_chapter_music()
	{
		Assert.NotNull(MainGame.me);
		Assert.NotNull(MainGame.save.ch.char_gfx.GetComponentInChildren<SpriteRenderer>().sprite);
		Assert.Same(Resources.Load("game_data"), GameBalance.me);
		Assert.Equal(3, GameBalance.me.GetData<ActionData>("sleep").id);
		Assert.True(Music.me.music_main.isPlaying);
		Assert.Equal("train", Music.me.music_main.clip.name);
		Assert.Equal("scene1", Application.loadedLevelName);
	}
}
