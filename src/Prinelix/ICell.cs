/*
 * A spatial cell with an id, position and size that raises LodChanged with an int.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    public interface ICell
    {
        int Id { get; }
        Vector3 Position { get; }
        Vector3 Size { get; }

        event Action<int> LodChanged;
    }
}
