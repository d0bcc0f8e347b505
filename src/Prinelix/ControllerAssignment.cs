/*
 * Plain data record tying a controller's name and GUID string to a player id.
 */
using Prinelix.UI;
using Rewired;
using Rewired.UI.ControlMapper;
using UnityEngine;
using Prinelix.Serialization.Json;

namespace Prinelix
{
	public class ControllerAssignment
	{
		public string ControllerName;
		public string ControllerGuid;
		public int PlayerId;
	}
}
