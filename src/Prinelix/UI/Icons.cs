using UnityEngine;

namespace Prinelix.UI
{
	/// <summary>
	/// Item icons from Resources: Icons/Small or Icons/Medium, named after the interactive type,
	/// with "_" and the attribute for an attribute's own icon, e.g. Icons/Small/TOOLS_AXE_Refined.
	/// Without such an icon the one named after the interactive type alone is used.
	/// </summary>
	public static class Icons
	{
		public static Sprite GetSmallIcon(AttributeType attributeType, InteractiveType interactiveType)
		{
			return GetIcon("Icons/Small/", attributeType, interactiveType);
		}

		public static Sprite GetMediumIcon(AttributeType attributeType, InteractiveType interactiveType)
		{
			return GetIcon("Icons/Medium/", attributeType, interactiveType);
		}

		private static Sprite GetIcon(string folder, AttributeType attributeType, InteractiveType interactiveType)
		{
			Sprite icon = null;
			if (attributeType != AttributeType.None)
			{
				icon = Resources.Load<Sprite>(folder + interactiveType + "_" + attributeType);
			}

			return icon != null ? icon : Resources.Load<Sprite>(folder + interactiveType);
		}
	}
}
