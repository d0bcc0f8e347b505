using System.Collections.Generic;
using Prinelix.Events;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// The soundtrack: the scene's soundtrack object (an AudioSource and the manager with its tracks)
	/// picks its track from track events by priority, and an ambience once it has been silent.
	/// </summary>
	public class SoundTests : EngineTest
	{
		private static Track Track(TrackType type)
		{
			return new Track { Type = type, Clip = new AudioClip { name = type.ToString() } };
		}

		private static AudioSource Soundtrack(params TrackType[] types)
		{
			var host = new GameObject("Soundtrack");
			host.SetActive(false);
			var audio = host.AddComponent<AudioSource>();
			var tracks = new List<Track>();
			foreach (TrackType type in types)
			{
				tracks.Add(Track(type));
			}
			SurvivalRig.Set(host.AddComponent<SoundtrackManager>(), "_tracks", tracks);
			host.SetActive(true);
			Engine.Frame();
			return audio;
		}

		private static void Raise(TrackType type, TrackEventType eventType = TrackEventType.Play)
		{
			EventManager.RaiseEvent(new TrackEvent(type, eventType));
		}

		[Fact]
		public void TrackFollowsEventsByPriorityAndAmbienceFollowsSilence()
		{
			Game.State = GameState.LoadGame;
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			AudioSource audio = Soundtrack(TrackType.Boss_Shark, TrackType.Ambience_Sunny_1, TrackType.Player_Death, TrackType.Ambience_Life_Threatening);

			Raise(TrackType.Boss_Shark);
			Engine.Run(200);
			Assert.Equal("Boss_Shark", audio.clip.name);
			Assert.Equal(1f, audio.volume);

			// A lower priority track waits; a higher one fades the current one out and takes over.
			Raise(TrackType.Ambience_Sunny_1);
			Engine.Run(400);
			Assert.Equal("Boss_Shark", audio.clip.name);
			Raise(TrackType.Player_Death);
			Engine.Run(400);
			Assert.Equal("Player_Death", audio.clip.name);
			Assert.Equal(1f, audio.volume);

			Raise(TrackType.Player_Death, TrackEventType.Stop);
			Engine.Run(200);
			Assert.False(audio.isPlaying);

			// After more than 120 s of silence the poll picks an ambience: a dying player's first.
			player.Statistics.ApplyDamage(650f);
			Engine.DeltaTime = 1f;
			Engine.Run(120);
			Assert.False(audio.isPlaying);
			Engine.Run(12);
			Assert.True(audio.isPlaying);
			Assert.Equal("Ambience_Life_Threatening", audio.clip.name);
		}
	}
}
