/*
 * Subclasses the decal system's projector component, adding no behavior.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_DecalProjector : DecalProjectorComponent
{
}
