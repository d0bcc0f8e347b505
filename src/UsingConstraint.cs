/*
 * Bit flags for using restrictions: None is 0, Floating is 1 and Underwater is 2, so both together
 * give 3.
 */
using System;

[Flags]
public enum UsingConstraint
{
    None = 0,
    Floating = 1,
    Underwater = 2
}
