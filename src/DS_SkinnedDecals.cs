/*
 * Subclasses the decal system's SkinnedDecals so that the skinned mesh renderers it adds are
 * DS_SkinnedDecalsMeshRenderer components.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_SkinnedDecals : SkinnedDecals
{
    protected override SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
    {
        return a_GameObject.AddComponent<DS_SkinnedDecalsMeshRenderer>();
    }
}
