/*
 * Plays mission 5, the rhythm keys, where timing is read in audio samples from
 * MediaPlayer.GetTimeSamples rather than seconds. Until steps frames while a condition is false
 * and fails after 3000 frames, and ToSample waits for the playback position to pass a sample.
 * Tests tap keys or call Key.SetPulsation with a sample position, then read GetScorer, the "Ray"
 * and "Boom" animator integers, and the power bar. Life is restored or points changed directly, so
 * each check sees only the step under test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mission 5, the rhythm keys: the chart (one row a second from sample 48000 at 8 kHz), hits, misses, the power bar, the ends.</summary>
public class Mission5Tests
{
	static MediaPlayer Media() { return (MediaPlayer)UnityEngine.Object.FindObjectOfType(typeof(MediaPlayer)); }

	static Note[] Notes() { return UnityEngine.Object.FindObjectsOfType(typeof(Note)).Cast<Note>().ToArray(); }

	/// <summary>Runs frames until the condition holds, failing past a minute of game time.</summary>
	static void Until(Func<bool> done)
	{
		// The condition is checked before each frame, so one that already holds returns without
		// stepping.
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < 3000, "timed out");
			EngineHost.Step();
		}
	}

	/// <summary>
	/// Captures the player found at call time and polls its sample position.
	/// </summary>
	static void ToSample(int sample) { MediaPlayer media = Media(); Until(() => media.GetTimeSamples() >= sample); }

	[Fact]
	public void ARoundPlaysTheSongNotesTravelToTheKeysATapOnTimeScoresAndAnUntappedRowIsAMiss()
	{
		Play.Scene(5, 0);
		MediaPlayer media = Media();
		ScorerManager scorer = Play.Scorer;
		Until(() => Play.Logged("COUNTDOWN STARTED"));
		EngineHost.Run(0.5f);
		Assert.True(media.IsPlaying());
		Key key = media.keys[0];
		// The first row ends at sample 48000, six seconds into a song sampled at 8000 a second.
		Note first = Notes().Single(n => n.endSample == 48000);
		float y = first.transform.position.y;
		EngineHost.Run(1);
		Assert.Equal(key.output.x, first.transform.position.x, 3);
		// After a second the note has moved down toward the key's output point without reaching
		// it.
		Assert.InRange(first.transform.position.y, key.output.y, y - 0.5f);

		// The tap comes 160 samples, 20 ms at 8 kHz, before the note's end sample.
		Until(() => media.GetTimeSamples() > 48000 - 160);
		Play.Tap("Key1");
		EngineHost.Run(0.1f);
		Assert.Equal(1, media.blueRay.GetInteger("Ray"));
		Assert.InRange(media.GetScorer(), 96, 100);
		// Mission points are the accuracy times 4, truncated: 98.5 would give 394.
		Assert.Equal((int)(media.GetScorer() * 4), scorer.missionPoints);
		// Uses Unity's object-to-bool check, false once the tapped note is destroyed.
		Assert.False(first);

		// Waits 5200 samples past the untapped row at 56000, by which time it counts as a miss:
		// Boom becomes 1 while Ray keeps the 1 from the hit.
		ToSample(56000 + 5200);
		Assert.Equal(1, media.explosion.GetInteger("Boom"));
		Assert.Equal(1, media.blueRay.GetInteger("Ray"));
		Assert.False(Play.Logged("Exception"));
	}

	[Fact]
	public void TheChartNamesItsSongEmptyChordsLightOneRandomKeyAndTheSongStartsOverAtItsEndWithNoTapsRecorded()
	{
		Play.Scene(5, 1, 7);
		MediaPlayer media = Media();
		EngineHost.Step();
		Assert.Equal("mission5_song", media.audio.clip.name);
		Assert.Equal(8000, media.audio.clip.frequency);
		// Each "rNote: " line gives the key drawn for one empty chord, and this chart has three.
		int[] picks = EngineHost.log.Where(l => l.StartsWith("rNote: ")).Select(l => int.Parse(l.Substring(7))).ToArray();
		Assert.Equal(3, picks.Length);

		ToSample(66000);
		Func<int, int[]> keysAt = s => Notes().Where(n => n.endSample == s).Select(n => n.key).OrderBy(k => k).ToArray();
		Assert.Equal(new[] { picks[0] }, keysAt(64000));
		Assert.Equal(new[] { picks[1] }, keysAt(96000));
		// Empty chords at 64000 and 96000 get exactly the drawn key, while the row at 88000 is the
		// chord of keys 1 and 4.
		Assert.Equal(new[] { 1, 4 }, keysAt(88000));
		Assert.Equal("NoteStar(Clone)", Notes().Single(n => n.endSample == 104000 && n.key == 2).name);
		Until(() => media.GetTimeSamples() > 120000 - 160);
		Play.Tap("Key1");
		EngineHost.Run(0.1f);
		float first = media.GetScorer();
		Assert.True(first > 0);
		Until(() => media.GetTimeSamples() > 184000 - 160);
		Play.Tap("Key1");
		EngineHost.Run(0.1f);
		float once = media.GetScorer();
		Assert.True(once > first);

		int last = 0;
		// The loop is detected when the sample position goes backwards, and last then holds the
		// new, smaller position.
		Until(() => { int now = media.GetTimeSamples(), was = last; last = now; return now < was; });
		Assert.InRange(last, 0, 1000);
		Assert.True(media.IsPlaying());
		EngineHost.Run(1.1f);
		Assert.Contains(Notes(), n => n.endSample == 48000);
		ToSample(126000);
		// Passing the same row again without a tap leaves the score as it was.
		Assert.Equal(once, media.GetScorer());
	}

	[Fact]
	public void AChordHitScoresByTheMeanAccuracyAndAKeyPressedWithoutANoteMakesTheRowAMissThatHurtsOnce()
	{
		Play.Scene(5, 0);
		MediaPlayer media = Media();
		Key[] keys = media.keys;
		ScorerManager scorer = Play.Scorer;
		ToSample(84000);
		// Restores life so earlier untapped rows cannot end the round.
		scorer.RestoreLife();

		ToSample(87000);
		keys[0].SetPulsation(87000);
		// Worked: offsets of -1000 and +600 samples average to -200, so accuracy is (h − 200) / h
		// × 100.
		keys[3].SetPulsation(88600);
		EngineHost.Run(0.1f);
		int h = media.handicap;
		float accuracy = (h - 200f) / h * 100;
		Assert.Equal(accuracy, media.GetScorer(), 0.1);
		Assert.Equal(1, media.powerBar.increment);

		ToSample(103000);
		scorer.RestoreLife();
		// Row 104000 holds only the star note, and a second key pressed without a note makes the
		// whole row a miss: no score change, increment 0 and Boom 7.
		keys[1].SetPulsation(104000);
		keys[2].SetPulsation(104000);
		EngineHost.Run(0.5f);
		Assert.Equal(accuracy, media.GetScorer(), 0.1);
		Assert.Equal(0, media.powerBar.increment);
		Assert.Equal(7, media.explosion.GetInteger("Boom"));
		Assert.Equal(1, media.blueRay.GetInteger("Ray"));
		scorer.DoDamage(79);
		Assert.True(scorer.IsAlive());
		// The single miss cost about 20 life: 79 more damage leaves the player alive and 81 in all
		// ends it.
		scorer.DoDamage(2);
		Assert.False(scorer.IsAlive());
	}

	[Fact]
	public void AFullPowerBarShowsItsButtonWhoseTapDoublesHitsAndHealsUntilItDrains()
	{
		Play.Scene(5, 0);
		MediaPlayer media = Media();
		PowerBar bar = media.powerBar;
		ScorerManager scorer = Play.Scorer;
		Until(() => Play.Logged("COUNTDOWN STARTED"));
		for (int i = 0; i < 5; i++) bar.Hit();
		EngineHost.Run(0.6f);
		// Five hits do not fill the bar, and the sixth makes its button grow to 1.3 to 1.4.
		Assert.Equal(0, bar.button.transform.localScale.x);
		bar.Hit();
		EngineHost.Run(0.6f);
		Assert.InRange(bar.button.transform.localScale.x, 1.3f, 1.4f);
		bar.Miss();
		EngineHost.Run(1.5f);
		// One miss empties the bar again within 1.5 seconds, and two hits then fill it.
		Assert.Equal(0, bar.button.transform.localScale.x);
		bar.Hit();
		bar.Hit();
		EngineHost.Run(0.6f);
		Assert.InRange(bar.button.transform.localScale.x, 1.3f, 1.4f);
		Assert.Equal(4 * (1 - 0.21f), bar.meter.transform.localScale.y, 1);

		Play.Tap("PowerButton");
		Assert.True(bar.IsActivated());
		scorer.DoDamage(30);
		EngineHost.Run(3);
		// While activated the bar heals, so 30 damage over three seconds leaves 72 to 74 life.
		Assert.InRange(scorer.tempLifePoints, 72, 74);
		Assert.Equal(0, bar.button.transform.localScale.x);

		ToSample(47000);
		media.keys[0].SetPulsation(47000);
		EngineHost.Run(0.1f);
		int h = media.handicap;
		// Activation doubles a hit: 1000 samples off scores 2 × (h − 1000) / h × 100.
		Assert.Equal(2 * (h - 1000f) / h * 100, media.GetScorer(), 0.1);

		// A drain speed this high empties the bar in one frame, which ends the activation.
		bar.speed = 10000;
		EngineHost.Step();
		Assert.False(bar.IsActivated());
		Assert.Equal(0, bar.GetDamage());
	}

	[Fact]
	public void StoryEndsAtItsPointsSurvivalWhenLifeRunsOutMetroAtItsTime()
	{
		for (int type = 0; type < 3; type++)
		{
			Play.Scene(5, type);
			MediaPlayer media = Media();
			MissionController round = Play.Controller;
			ScorerManager scorer = Play.Scorer;
			Until(() => Play.Logged("COUNTDOWN STARTED"));
			EngineHost.Step();
			scorer.maxMissionPoints = 0;
			EngineHost.Run(0.1f);
			// A target of 0 ends only story, with the achievement, and 100 damage ends story and
			// survival but not metro, which ends at its time.
			Assert.Equal(type == 0, round.IsResultScreen());
			Assert.Equal(type == 0, Play.Logged("Leaderboard: achievement"));
			scorer.DoDamage(100);
			EngineHost.Run(0.1f);
			Assert.Equal(type != 1, round.IsResultScreen());
			round.maxGameTime = 0.5f;
			Until(() => round.IsResultScreen());
			EngineHost.Run(1.1f);
			Assert.False(media.IsPlaying());
		}
	}
}
