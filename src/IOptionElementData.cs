/*
 * Contract for an option element that exposes read-only Text and Tooltip strings.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IOptionElementData
{
    string Text { get; }
    string Tooltip { get; }
}
