/*
 * Subclasses the decal system's skinned projector component, adding no behavior.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_SkinnedDecalProjector : SkinnedDecalProjectorComponent
{
}
