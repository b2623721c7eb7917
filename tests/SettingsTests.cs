/*
 * Feeds a settings text to Server.SetBind and reads it back through GetBind. It also checks how
 * App clamps damage and hurt.
 */
using System;
using VelriNex;
using Xunit;

public class SettingsTests {
	/// <summary>
	/// The lines end in both CRLF and LF; one line has no comma and one key appears twice.
	/// </summary>
	const string conf = "use_language,ja|en\r\nlanguage_file,ja.csv|en.csv\nlanguage_dir,ja|en\nmes,a\\b\nnocomma\nmes,again\n";

	[Fact]
	public void SetBindReadsTheLinesAndPicksTheLanguage () {
		Game.New();
		User.language = "en";
		Server.SetBind(conf);
		Assert.Equal("en.csv", User.languageFile);
		Assert.Equal("en", User.languageDir);
		Assert.Equal("a" + Environment.NewLine + "b", Server.GetBind("mes"));
		Assert.Equal("", Server.GetBind("nocomma"));
		// Two lines fail: the one without a comma, and the repeated mes key, whose first value is
		// kept.
		Assert.Equal(2, Game.Count("Failed SetBind"));
		User.language = "fr";
		Server.SetBind(conf);
		// The unlisted language fr falls back to the first entry.
		Assert.Equal("ja.csv", User.languageFile);
	}

	[Fact]
	public void GetBindAnswersEmptyAndLogsOnceBeforeSetBind () {
		Game.New();
		Assert.Equal("", Server.GetBind("missing"));
		Server.bind = null;
		Assert.Equal("", Server.GetBind("a"));
		Assert.Equal("", Server.GetBind("b"));
		// With bind null, two lookups return empty but log the error only once.
		Assert.Equal(1, Game.Count("Error:"));
	}

	[Fact]
	public void DamageCountsOnlyTheDownHitAndHurtStaysInRange () {
		Game.New();
		App.enemyHP = 5;
		Assert.False(App.AddDamage(-3, true));
		Assert.True(App.AddDamage(-3, false));
		// Only the two hits flagged true add to tapCnt. The fall from 2 to 0 clamps at zero, and
		// the hit on an enemy already at 0 still returns true.
		Assert.True(App.AddDamage(-1, true));
		Assert.Equal(0, App.enemyHP);
		Assert.Equal(1, App.winCnt);
		Assert.Equal(2, App.tapCnt);
		App.FriendMAXHP = 100;
		App.friendHP = 2;
		Assert.True(App.AddHurt(-5));
		Assert.Equal(0, App.friendHP);
		// The heal of 500 clamps at FriendMAXHP and returns false.
		Assert.False(App.AddHurt(500));
		Assert.Equal(100, App.friendHP);
	}
}
