/*
 * Contract exposing only a gameObject property, which any Component subclass already provides.
 */
using Prinelix;
using UnityEngine;

public interface IGenerationObject
{
    GameObject gameObject { get; }
}
