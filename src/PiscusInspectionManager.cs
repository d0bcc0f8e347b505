/*
 * Scene singleton holding a creature list and a type enum. PiscusManager parents the creatures it
 * spawns under this object's transform.
 */
using Prinelix;
using System.Collections.Generic;
using UnityEngine;

public class PiscusInspectionManager : Singleton<PiscusInspectionManager>
{
    public enum PiscusType
    {
        ALL,
        SHARK_TIGER,
        SHARK_WHITE,
        SHARK_REEF,
        MARLIN
    }

    public List<Piscus_Creature> piscuses = new List<Piscus_Creature>();
}
