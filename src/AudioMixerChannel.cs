/*
 * Lists six mixer channels from Music to Master, with Music as 0 and the default.
 */
using System;

public enum AudioMixerChannel
{
    Music,
    Environment,
    FX,
    Voice,
    UI,
    Master
}
