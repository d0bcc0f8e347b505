/*
 * Pairs an IconType with a float from GetValue; IconType lists seven icons, ending with Empty as
 * 6.
 */
using UnityEngine;

public enum IconType
{
    Health,
    Durability,
    Fuel,
    Water,
    Completion,
    Construction,
    Empty
}

public interface IHaveAttribute
{
    IconType Type { get; }
    float GetValue();
}
