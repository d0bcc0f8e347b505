/*
 * Null-object implementation of IMenuEffectsController. Every method only logs an error and does
 * nothing else.
 */
using Prinelix.UI;
using UnityEngine;

namespace Prinelix.PostEffects
{
	public class NullMenuEffectsController : NullObject<NullMenuEffectsController>, IMenuEffectsController
	{
		public void SetMaskTexture(Texture2D texture)
		{
			Debug.LogError("NullMenuEffectsController::SetTexture:: Not implemented!");
		}

		public void Show()
		{
			Debug.LogError("NullMenuEffectsController::Show:: Not implemented!");
		}

		public void Hide()
		{
			Debug.LogError("NullMenuEffectsController::Hide:: Not implemented!");
		}
	}
}
