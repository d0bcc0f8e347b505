/*
 * Using the label maker on an object opens the owner's label maker screen for that object, if that
 * screen exists.
 */
using UnityEngine;
using Prinelix.UI;

namespace Prinelix.Crafting
{
	public class InteractiveObject_LABELMAKER : InteractiveObject
	{
		public override void UseOnObject(IBase obj)
		{
			// Open label maker ui screen
			var commandController = Owner.PlayerUI.GetController<LabelmakerController>();
			if (commandController != null)
			{
				commandController.Show(obj);
			}
		}
	}
}
