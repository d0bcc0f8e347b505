/*
 * Holds one fruit reference for a plant and creates a fruit through the factory once more than the
 * growth time, in game hours, has passed since the last harvest. The fruit is pinned with a static
 * anchor. Detaching it counts as a harvest: it restarts the clock and frees the slot. ClearFruit
 * removes the fruit without restarting that clock.
 */
using System;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class PlantFruit
	{
		private readonly IFruitFactory _fruitFactory;

		private readonly PlantType _plantType;

		private readonly float _growthTime;

		private readonly Transform _fruitPosition;

		private InteractiveObject_FOOD _fruit;

		private DateTime _lastHarvestedTime;

		public InteractiveObject_FOOD Fruit
		{
			get
			{
				return _fruit;
			}
		}

		public DateTime LastHarvestedTime
		{
			get;
			set;
		}

		public PlantFruit(IFruitFactory fruitFactory, PlantType plantType, Transform fruitPosition, float growthTime)
		{
			_fruitFactory = fruitFactory;
			_plantType = plantType;
			_fruitPosition = fruitPosition;
			_growthTime = growthTime;
		}

		public void Poll()
		{
			CheckFruit();
		}

		public void CheckFruit()
		{
			if (!(_fruit != null))
			{
				float hoursSince = GameTime.GetHoursSince(LastHarvestedTime);
				// The check is strictly greater: with a growth time of 6, a fruit appears on the
				// first poll after more than 6 hours.
				if (hoursSince > _growthTime)
				{
					CreateFruit();
				}
			}
		}

		private void CreateFruit()
		{
			InteractiveObject_FOOD interactiveObject_FOOD = _fruitFactory.CreateFruit(_plantType);
			interactiveObject_FOOD.transform.position = _fruitPosition.position;
			interactiveObject_FOOD.transform.rotation = _fruitPosition.rotation;
			AddFruit(interactiveObject_FOOD, _fruitPosition);
		}

		public void AddFruit(InteractiveObject_FOOD fruit, Transform position)
		{
			_fruit = fruit;
			_fruit.Attach(new StaticAttachingAnchor(position));
			// Unsubscribed again in ClearFruit, so a detach there is not treated as a harvest.
			_fruit.Detached += Fruit_Detached;
		}

		public void ClearFruit(bool spoil = false)
		{
			if (!(_fruit == null))
			{
				// Unsubscribes before detaching so this detach does not reset LastHarvestedTime.
				_fruit.Detached -= Fruit_Detached;
				_fruit.DetachFromImpact();
				if (spoil)
				{
					_fruit.Spoil();
				}
				// Only damageable fruit is destroyed; other fruit is only released from the
				// anchor.
				if (_fruit.IsDamageable)
				{
					BravaNia.Destroy(_fruit.gameObject);
				}
				_fruit = null;
			}
		}

		private void Fruit_Detached(IAttachable sender)
		{
			InteractiveObject_FOOD interactiveObject_FOOD = sender as InteractiveObject_FOOD;
			if (!(interactiveObject_FOOD == null))
			{
				LastHarvestedTime = GameTime.Now;
				_fruit = null;
			}
		}
	}
}
