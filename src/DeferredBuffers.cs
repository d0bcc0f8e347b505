/*
 * Bit flags for four deferred buffers; combined with |, all four give 15, and 0 has no named
 * member.
 */
using System;

[Flags]
public enum DeferredBuffers
{
    AlbedoAlpha = 1,
    SpecularSmoothness = 2,
    NormalDepth = 4,
    EmissionOcclusion = 8
}
