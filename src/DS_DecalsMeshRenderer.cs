/*
 * Subclasses the decal system's mesh renderer, adding no behavior.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_DecalsMeshRenderer : DecalsMeshRenderer
{
}
