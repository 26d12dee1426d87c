/*
 * Subclasses the decal system's projector group, adding no behavior.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_DecalProjectorGroup : DecalProjectorGroup
{
}
