/*
 * Controls menu post effects: a mask Texture2D can be assigned, and the effect can be shown or
 * hidden.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
	public interface IMenuEffectsController
	{
		void SetMaskTexture( Texture2D texture );

		void Show();
		void Hide();
	}
}
