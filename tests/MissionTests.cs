/*
 * Builds the island scene's tutorial and mission parts from bare game objects. Each object's
 * private fields are set through SurvivalRig.Set while it is inactive, then it is activated, so
 * its components wake with their references in place. The tutorial test drives objectives and the
 * sequence directly, and the checklist test watches a row's busy flag around its objective's
 * completion. The mission test moves the player around a mission at x 100 and reads, in order,
 * which relay events fired after each Engine.Run.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// The tutorial and the missions of the island scene: the tutorial with its objectives and
	/// sequence, and a mission prefab (controller, asset loader, initializer, rewards) with the
	/// scene's mission event relay.
	/// </summary>
	public class MissionTests : EngineTest
	{
		/// <summary>A step of the tutorial sequence (the scene's nodes are prefab parts).</summary>
		private class Step : SequenceNodeBase
		{
			/// <summary>
			/// Counts calls to Execute, so the test can check that BeginSequence ran this node
			/// exactly once.
			/// </summary>
			public int Executed;
			public override void Initialize() { }
			public override void Execute() { Executed++; }
			public override void Kill() { }
		}

		[Fact]
		public void TutorialObjectivesCompleteAndEndTheTutorial()
		{
			var host = new GameObject("Tutorial");
			// Kept inactive until both lists are set, so the tutorial only wakes with its
			// objectives and nodes in place.
			host.SetActive(false);
			var tutorial = host.AddComponent<Tutorial>();
			var first = new Objective(1);
			var last = new Objective(2);
			SurvivalRig.Set(tutorial, "_objectives", new List<ObjectiveBase> { first, last });
			var step = host.AddComponent<Step>();
			SurvivalRig.Set(tutorial, "_sequenceNodes", new List<SequenceNodeBase> { step });
			host.SetActive(true);
			// One frame lets the newly active tutorial run its start-up before the test subscribes
			// and begins the sequence.
			Engine.Frame();
			bool completed = false;
			Tutorial.Instance.Completed += () => completed = true;

			Tutorial.Instance.BeginSequence();
			// BeginSequence executes the node within the call, so no frame is needed before the
			// count is read.
			Assert.Equal(1, step.Executed);

			var completer = new GameObject("Completer");
			// Start only runs on the frame after activation, which is why Engine.Frame comes
			// before the objective is checked.
			completer.SetActive(false);
			SurvivalRig.Set(completer.AddComponent<TutorialObjectiveCompleter>(), "_tutorialObjectiveId", 1);
			SurvivalRig.Set(completer.GetComponent<TutorialObjectiveCompleter>(), "_completeOnStart", true);
			completer.SetActive(true);
			Engine.Frame();
			Assert.True(first.IsCompleted);
			// Objective 2 is still open, so Completed has not fired.
			Assert.False(completed);

			// Completing the last open objective raises Completed within this call.
			Tutorial.Instance.CompleteObjective(2);
			Assert.True(completed);
		}

		[Fact]
		public void AChecklistRowIsBusyFromItsObjectivesCompletionUntilItsCheckHasPlayed()
		{
			var row = new GameObject("Row");
			row.SetActive(false);
			var view = row.AddComponent<Prinelix.UI.UChecklistElementView>();
			SurvivalRig.Set(view, "_descriptionLabel", row.AddComponent<Prinelix.UI.TMPLabelViewAdapter>());
			SurvivalRig.Set(view, "_checkBoxAnimator", row.AddComponent<Animator>());
			var controller = row.AddComponent<Prinelix.UI.ChecklistElementController>();
			SurvivalRig.Set(controller, "_view", view);
			row.SetActive(true);
			var objective = new Objective(1);
			controller.Initialize(objective);

			// Completion marks the view busy at once, and three frames later the check has played
			// and busy is cleared.
			objective.Complete();
			Assert.True(view.IsBusy);
			Engine.Run(3);
			Assert.False(view.IsBusy);
		}

		/// <summary>
		/// The provider holding the single reward is reached through the mission data, not the
		/// controller. Both spawn positions are the mission's own transform, so anything spawned
		/// lands at position.
		/// </summary>
		private static MissionControllerBase Mission(Vector3 position, BaseObject rewardPrefab)
		{
			var mission = new GameObject("Mission");
			mission.SetActive(false);
			mission.transform.position = position;
			var loader = mission.AddComponent<MissionAssetLoader>();
			SurvivalRig.Set(loader, "_missionAssetBundleName", "mission_test");
			SurvivalRig.Set(loader, "_environmentSpawnPosition", mission.transform);
			SurvivalRig.Set(loader, "_goalSpawnPosition", mission.transform);
			var reward = mission.AddComponent<PrefabMissionReward>();
			SurvivalRig.Set(reward, "_rewardPrefab", rewardPrefab);
			var rewards = mission.AddComponent<MissionRewardProvider>();
			SurvivalRig.Set(rewards, "_rewards", new MissionRewardBase[] { reward });
			var data = new MissionData();
			SurvivalRig.Set(data, "_rewardProvider", rewards);
			var controller = mission.AddComponent<MissionControllerBase>();
			SurvivalRig.Set(controller, "_missionAssetLoader", loader);
			SurvivalRig.Set(controller, "_missionData", data);
			SurvivalRig.Set(mission.AddComponent<MissionInitializer>(), "_mission", controller);
			mission.SetActive(true);
			return controller;
		}

		/// <summary>
		/// Each listener appends its field's name, so tests can assert both which events fired and
		/// the order they fired in.
		/// </summary>
		private static List<string> Relay()
		{
			var heard = new List<string>();
			var relayObject = new GameObject("MissionRelay");
			relayObject.SetActive(false);
			var relay = relayObject.AddComponent<MissionEventBroadcasterRelay>();
			foreach (string name in new[] { "_missionFailed", "_missionEnded", "_enteredMissionProximity", "_leftMissionProximity" })
			{
				var unityEvent = new UnityEvent();
				unityEvent.AddListener(() => heard.Add(name));
				SurvivalRig.Set(relay, name, unityEvent);
			}
			// These two events pass mission details, which the listeners ignore.
			foreach (string name in new[] { "_missionStarted", "_missionCompleted" })
			{
				var unityEvent = new MissionDetailsUnityEvent();
				unityEvent.AddListener(details => heard.Add(name));
				SurvivalRig.Set(relay, name, unityEvent);
			}
			relayObject.SetActive(true);
			return heard;
		}

		/// <summary>
		/// The goal prefab of the mission's bundle: a damageable goal whose destruction completes
		/// the mission goal (the prefab's event wiring).
		/// </summary>
		private static GameObject GoalPrefab()
		{
			var prefab = new GameObject("GOAL");
			// Kept inactive, so its components are wired before anything made from it wakes.
			prefab.SetActive(false);
			var target = prefab.AddComponent<InteractiveObject_GOAL>();
			target.HealthPoints = 10f;
			target.IsDamageable = true;
			// A fresh event, so the test can hook the goal's OnCompleted onto it.
			target.Destroyed = new UnityEvent();
			SurvivalRig.Set(prefab.AddComponent<InteractiveMissionGoal>(), "_interactiveObject", target);
			return prefab;
		}

		[Fact]
		public void MissionStartsAndFailsByDistanceAndRewardsOnCompletion()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			new GameObject("AssetBundles").AddComponent<AssetBundleManager>();
			List<string> heard = Relay();
			var rewardPrefab = new GameObject("Reward").AddComponent<BaseObject>();
			MissionControllerBase mission = Mission(new Vector3(100f, 0f, 0f), rewardPrefab);
			// At 0.25 s per frame, each Engine.Run(8) covers two seconds of game time.
			Engine.DeltaTime = 0.25f;
			Engine.Run(8);

			// The bundle stand-in holds no assets: the goal prefab arrives as the bundle gives it.
			MissionAssetLoader loader = mission.GetComponent<MissionAssetLoader>();
			// CreateGoal is non-public, so reflection calls it with the hand-built prefab as the
			// goal asset.
			typeof(MissionAssetLoader).GetMethod("CreateGoal", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(loader, new object[] { GoalPrefab() });
			var goal = (InteractiveMissionGoal)mission.MissionGoal;
			var target = goal.GetComponent<InteractiveObject_GOAL>();
			target.Destroyed.AddListener(goal.OnCompleted);
			goal.gameObject.SetActive(true);
			Engine.Run(8);
			// Before the player is moved, no relay event has fired.
			Assert.Empty(heard);

			// 30 units from the mission at x 100, it starts, and only _missionStarted is heard.
			player.transform.position = new Vector3(70f, 0f, 0f);
			Engine.Run(8);
			Assert.Equal(new[] { "_missionStarted" }, heard);

			// 90 units away, the started mission fails and then ends, in that order.
			player.transform.position = new Vector3(10f, 0f, 0f);
			Engine.Run(8);
			Assert.Equal(new[] { "_missionStarted", "_missionFailed", "_missionEnded" }, heard);

			heard.Clear();
			// 5 units away, the mission starts again and reports that the player entered its
			// proximity.
			player.transform.position = new Vector3(95f, 0f, 0f);
			Engine.Run(8);
			Assert.Equal(new[] { "_missionStarted", "_enteredMissionProximity" }, heard);

			heard.Clear();
			// The goal's creature takes the damage and, once dead, destroys its goal object.
			target.Destroy();
			Engine.Frame();
			// Completion and end are relayed within one frame of the destruction.
			Assert.Equal(new[] { "_missionCompleted", "_missionEnded" }, heard);
			// The reward prefab was instantiated, so its clone now exists in the scene.
			Assert.Contains(Object.FindObjectsOfType<BaseObject>(), o => o.name == "Reward(Clone)");
		}
	}
}
