/*
 * Subclasses the decal system's skinned mesh renderer, adding no behavior.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_SkinnedDecalsMeshRenderer : SkinnedDecalsMeshRenderer
{
}
