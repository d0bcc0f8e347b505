/*
 * Describes an object that owns an impostor: its id, mode, scope, pose, impostor and renderers.
 * The lowercase gameObject member lets a Unity component satisfy the interface through its
 * inherited property.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Rendering
{
	public interface IImpostorParent
	{
		GameObject gameObject { get; }
		Int32 Id { get; }
		ImpostorMode Mode { get; }
		ImposterScope Scope { get; }
		Vector3 Position { get; }
		Quaternion Rotation { get; }
		ImpostorBase Impostor { get; }
		IList< Renderer > Renderables { get; }
	}
}
