/*
 * Spawns a food item at a configured transform and pins it there with a static anchor, on Start
 * when no level is loading, or from OnCustomMapLoaded.
 */
using UnityEngine;

namespace Prinelix
{
	public class Base_FRUIT_TREE : BaseObject
	{
		[SerializeField]
		private InteractiveObject_FOOD _fruitPrefab;

		[SerializeField]
		private Transform _fruitPosition;

		protected override void Start()
		{
			base.Start();
			// While a level is loading, fruit creation is left to OnCustomMapLoaded instead.
			if (!LevelLoader.IsLoading())
			{
				CreateFruit();
			}
		}

		private void CreateFruit()
		{
			InteractiveObject_FOOD interactiveObject_FOOD = Object.Instantiate(_fruitPrefab);
			interactiveObject_FOOD.transform.position = _fruitPosition.position;
			interactiveObject_FOOD.transform.rotation = _fruitPosition.rotation;
			interactiveObject_FOOD.Attach(new StaticAttachingAnchor(_fruitPosition));
		}

		public override void OnCustomMapLoaded()
		{
			base.OnCustomMapLoaded();
			CreateFruit();
		}
	}
}
