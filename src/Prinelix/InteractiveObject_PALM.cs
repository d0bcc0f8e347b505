/*
 * Palm tree that grows fruit, takes chopping damage from tools, and falls apart into a chain of
 * jointed log segments when destroyed. A fresh tree spawns fruit in Start or after a custom map
 * loads; a loading level instead relies on Load to reattach saved fruit by reference id. Damage
 * records the player's facing as the fall direction. Destroy grants experience and calls Lop,
 * which drops the fruit along that direction, builds the segments, pushes the top one, keeps the
 * stump, raises Lopped and destroys the tree. The _fruits list holds attached fruit and shrinks as
 * fruit detaches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prinelix.Crafting;
using Prinelix.Utilities;
using Prinelix.Serialization.Json;
using Prinelix.Events;


namespace Prinelix
{
	public class InteractiveObject_PALM : InteractiveObject
	{
		// Check TreeManager for prefabs

		[SerializeField]
		private int _treeNumber = 1;

		[SerializeField]
		private Transform _treeTrunk;

		[SerializeField]
		private InteractiveObject_FOOD _fruit;

		[SerializeField]
		private GameObject _fruitSpawnerPrefab;

		[SerializeField]
		private GameObject _stump;

		[SerializeField]
		private GameObject _landingSpot;
				
		/// <summary>
		/// Vertical spacing between stacked log segments. It is also used to place the fruit
		/// cluster and the top piece.
		/// </summary>
		private const float SEGMENT_OFFSET = 2.03f;


		private List<InteractiveObject_PALM_LOG> _segments = new List<InteractiveObject_PALM_LOG>();

		private List<InteractiveObject_FOOD> _fruits = new List<InteractiveObject_FOOD>();

		private Vector3 _fallDir;

		[HideInInspector]
		public BaseActionUnityEvent Lopped;

		protected override void Start ()
		{
			base.Start();

			// While a level loads, no fruit is generated; saved fruit is reattached through Load
			// instead.
			if (LevelLoader.IsLoading())
			{
				return;
			}

			GenerateFruit();
		}


		public override void OnCustomMapLoaded ()
		{
			base.OnCustomMapLoaded();

			GenerateFruit();
		}


		private void GenerateTreeSegments()
		{
			// Segments are placed in the tree's local space. The bottom one sits at height 1.638,
			// each further one SEGMENT_OFFSET higher, and the top piece at 1.65 plus
			// SEGMENT_OFFSET times _treeNumber. For _treeNumber 3 that gives 1.638, 3.668 and
			// 5.698, plus the top at 7.74, for four segments in all.
			float height = 1.638f;
			Vector3 position = new Vector3 (
				                   _treeTrunk.localPosition.x,
				                   height,
				                   _treeTrunk.localPosition.z);

			// Bottom segment

			InteractiveObject_PALM_LOG segment = (InteractiveObject_PALM_LOG)Instantiate (TreeManager.Instance.TreeSegments [0]);
			segment.transform.rotation = transform.rotation;
			// Parenting to the tree before setting localPosition applies the tree's position and
			// rotation to the offset. Unparenting afterwards keeps the resulting world position.
			segment.transform.parent = transform;
			segment.transform.localPosition = position;
			segment.transform.parent = null;
			segment.TransformParent = StrandedWorld.Instance.SaveDynamicContainer;
			segment.Parent ();
			_segments.Add (segment);


			// Generate rest of segments.

			if (_treeNumber != 1)
			{
				position = new Vector3 (
					_treeTrunk.localPosition.x,
					height + SEGMENT_OFFSET,
					_treeTrunk.localPosition.z);

				// With _treeNumber 2, the single middle segment uses TreeSegments[2]. Otherwise
				// the first middle segment uses index 1 and every later one index 2, so
				// _treeNumber 3 builds pieces 0, 1 and 2 and then the top.
				int segmentPieceIndex = 1;

				if (_treeNumber == 2)
				{
					segmentPieceIndex = 2;
				}

				for (int i = 1; i < _treeNumber; i++)
				{
					segment = (InteractiveObject_PALM_LOG)Instantiate (TreeManager.Instance.TreeSegments [segmentPieceIndex]);
					segment.transform.rotation = transform.rotation;
					segment.transform.parent = transform;
					segment.transform.localPosition = position;
					segment.transform.parent = null;
					segment.TransformParent = StrandedWorld.Instance.SaveDynamicContainer;
					segment.Parent ();
					_segments.Add (segment);

					position = position + new Vector3 (
						0f,
						SEGMENT_OFFSET,
						0f);

					segmentPieceIndex = 2;

					if (_treeNumber == 4 && i == 3)
					{
						segmentPieceIndex = 1;
					}
				}
			}


			//Top segment

			InteractiveObject_PALM_LOG topSegment = (InteractiveObject_PALM_LOG)Instantiate(TreeManager.Instance.TreeTopSegement);
			topSegment.transform.rotation = transform.rotation;
			topSegment.transform.parent = transform;
			// The top piece is centred on the tree's local x and z rather than on the trunk's
			// offset.
			topSegment.transform.localPosition = new Vector3 (
				0f,
				1.65f + (SEGMENT_OFFSET * _treeNumber),
				0f);
			topSegment.transform.parent = null;
			topSegment.TransformParent = StrandedWorld.Instance.SaveDynamicContainer;
			topSegment.Parent ();
			_segments.Add (topSegment);
		}

		private void GenerateFruit()
		{
			// The fruit cluster sits at 1 plus SEGMENT_OFFSET times _treeNumber, which is 7.09 for
			// _treeNumber 3, just below the top piece.
			Vector3 position = new Vector3 (
				0f,
				1f + (SEGMENT_OFFSET * _treeNumber),
				0f);

			GameObject fruitSpawner = (GameObject)Instantiate (_fruitSpawnerPrefab);
			fruitSpawner.transform.parent = transform;
			fruitSpawner.transform.localPosition = position;

			// Each child of the spawner is a fruit spot. The integer Random.Range excludes its
			// upper bound, so with 4 spots this gives 1 to 3 fruit and never all four. A spawner
			// with no spots yields zero after the Min.
			int amount = Mathf.Max (1, UnityEngine.Random.Range (0, fruitSpawner.transform.childCount));
			amount = Mathf.Min (fruitSpawner.transform.childCount, amount);

			for (int i = 0; i < amount; i++)
			{
				InteractiveObject_FOOD _newFruit = (InteractiveObject_FOOD)Instantiate (_fruit);

				// Fruit fill the first spots in child order.
				Transform spot = fruitSpawner.transform.GetChild (i);

				_newFruit.transform.position = spot.position;
				_newFruit.transform.rotation = spot.rotation;

				_newFruit.transform.parent = null;
				_newFruit.TransformParent = StrandedWorld.Instance.SaveDynamicContainer;
				_newFruit.Parent ();
				AttachFruit (_newFruit, spot);
			}

			// The spawner only supplies positions and is removed once the fruit is placed.
			BravaNia.Destroy(fruitSpawner);
		}

		public override void Damage (float damage, IBase damager)
		{

			IPickupable pickupableDamager = damager as IPickupable;
			// Only an item held by a known player who isn't on a ladder can damage the tree. Any
			// other hit returns with no effect.
			if (pickupableDamager.IsNullOrDestroyed())
			{
				return;
			}

			IPlayer player = PlayerUtilities.GetPlayerFromId(pickupableDamager.OwnerId);
			if (player.IsNullOrDestroyed())
			{
				return;
			}

			if (player.Movement.ClimbingLadder)
			{
				return;
			}

			BaseUtilities.DoPlayerDamageMultipliers_Harvesting (ref damage, pickupableDamager);
			// The attacker's facing at the latest hit becomes the direction in which the trunk and
			// the fruit are pushed when the tree falls.
			_fallDir = player.transform.forward;
			base.Damage (damage, damager);

			// Shake it
			Vector3 shakeAmount = new Vector3 (0f, 0.15f / (OriginalHealthPoints / damage), 0f);
			_treeTrunk.localPosition += shakeAmount;
		}


		public override void Destroy ()
		{
			// Experience equals the tree's original health. base.Destroy isn't called, since Lop
			// removes the object itself.
			float amountExpGet = OriginalHealthPoints;
			BaseUtilities.DoPlayerDamageExperience_Harvesting(amountExpGet, LastPlayerIdToDamageThis);

			Lop ();
		}



		private void Lop()
		{
			BoxCollider bc = GetComponent<BoxCollider> ();
			// The tree's collider is turned off before any log is spawned in its space.
			bc.enabled = false;


			// Fruit is released before the segments exist, and each piece is pushed along
			// _fallDir.
			DetachFruit();
			GenerateTreeSegments ();

			int lastSegmentIndex = 0;

			// Every segment except the last gets a FixedJoint to the one above, held on the lower
			// log, plus links in both directions. With four segments the joints run 0 to 1, 1 to 2
			// and 2 to 3; lastSegmentIndex ends at 3, and segment 3 is then linked down to 2.
			for (int i = 0; i < _segments.Count - 1; i++)
			{

				InteractiveObject_PALM_LOG segment = _segments [i];
				FixedJoint fixedJoint = _segments[i].gameObject.AddComponent<FixedJoint> ();
				InteractiveObject_PALM_LOG connectedSegment = _segments [i + 1];
				segment.ConnectedAboveLog = connectedSegment;

				if (i > 0)
				{
					//Connect nessesery segments under as well

					InteractiveObject_PALM_LOG segmentUnder = _segments [i - 1];
					segment.ConnectedBelowLog = segmentUnder;

				}
				fixedJoint.connectedBody = connectedSegment.rigidbody;

				//Must turn of break force otherwise it will break when the player attached it from the ground

				fixedJoint.breakForce = Mathf.Infinity;
				fixedJoint.breakTorque = Mathf.Infinity;

				segment.FixedJoint = fixedJoint;
				segment.ConnectedAboveLog = connectedSegment;

				lastSegmentIndex++;
			}

			//Connect last segement to the one below

			if (lastSegmentIndex > 0)
			{
				InteractiveObject_PALM_LOG lastSegmentBelow = _segments [lastSegmentIndex - 1];
				_segments [lastSegmentIndex].ConnectedBelowLog = lastSegmentBelow;
			}

			// GenerateTreeSegments always adds a bottom and a top piece, so Count is at least 2.
			// 20 divided by Count therefore never exceeds 10, and the impulse on the top segment
			// is 10 along _fallDir.
			float pushForce = Mathf.Max (10f, (20f / _segments.Count));
			_segments [_segments.Count - 1].rigidbody.AddForce (_fallDir * pushForce, ForceMode.Impulse);
							

			// Moving the stump to the tree's parent keeps it out from under the tree object when
			// that object is destroyed.
			_stump.transform.parent = transform.parent;

			ExtensionMethods.CheckForProjectilesInChildren (transform);

			BaseActionUtilities.Populate(ActionEventData, this, null);
			if (Lopped != null)
			{
				Lopped.Invoke(this, ActionEventData);
			}

			BravaNia.Destroy (gameObject);
		}



		public void AttachFruit(InteractiveObject_FOOD fruit, Transform position)
		{
			fruit.Attach (new StaticAttachingAnchor (position));
			// Subscribing lets a fruit that detaches on its own remove itself from _fruits through
			// Fruit_Detached.
			fruit.Detached += Fruit_Detached;
			_fruits.Add (fruit);
		}

		private void DetachFruit()
		{
			for (int i = 0; i < _fruits.Count; i++)
			{
				InteractiveObject_FOOD fruit = _fruits [i];
				// Unsubscribing before DetachFromImpact keeps Fruit_Detached from removing entries
				// while this loop indexes the list.
				fruit.Detached -= Fruit_Detached;
				fruit.DetachFromImpact ();
				fruit.rigidbody.AddForce (_fallDir * 4.0f, ForceMode.VelocityChange);
			}

			_fruits.Clear ();
		}

		private void Fruit_Detached (IAttachable sender)
		{
			InteractiveObject_FOOD fruit = sender as InteractiveObject_FOOD;
			fruit.Detached -= Fruit_Detached;
			_fruits.Remove (fruit);
		}

		public override JObject Save ()
		{
			JObject data = base.Save ();
			// Fruits is written only while some fruit is attached. Each entry holds a fruit's
			// ReferenceId under keys [0]Fruit, [1]Fruit and so on.
			if (_fruits.Count > 0)
			{
				JObject fruitsData = new JObject ();
				for (int i = 0; i < _fruits.Count; i++)
				{
					fruitsData.AddField (string.Format("[{0}]Fruit", i), _fruits[i].ReferenceId);
				}
				data.AddField ("Fruits", fruitsData);
			}

			return data;
		}

		public override void Load (JObject data)
		{
			base.Load (data);

			JObject fruitsData = data.GetField ("Fruits") as JObject;
			if (fruitsData != null)
			{
				// This step is deferred so the fruit objects exist before they are looked up by
				// id. Ids that resolve to nothing are skipped.
				LevelLoader.CurrentLoader.DeferredLoading.Add (() => {
					for (int i = 0; i < fruitsData.Children.Count; i++)
					{
						string fruitId = fruitsData.Children[i].GetValue<string>();

						InteractiveObject_FOOD fruit = LevelLoader.Instance.LoadingZones.FindObject<InteractiveObject_FOOD>(fruitId);
						if (fruit != null)
						{
							// The fruit's own loaded transform serves as the anchor in place of a
							// spawn spot.
							AttachFruit(fruit, fruit.transform);
						}
					}
				});
			}
		}
	}
}
