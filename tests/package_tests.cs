/*
 * Checks library code outside any scene. Each decal component creates its own mesh-renderer child
 * after one frame. MaterialFactory returns one cached material per shader name and throws for
 * unknown shaders.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class package_tests : game_test
{
    [Fact]
    public void each_decals_object_gets_its_own_renderer()
    {
        var decals = new GameObject("decals").AddComponent<DS_Decals>();
        var skinned = new GameObject("skinned").AddComponent<DS_SkinnedDecals>();
        frames(0.02f);
        Assert.NotNull(decals.GetComponentInChildren<DS_DecalsMeshRenderer>());
        Assert.NotNull(skinned.GetComponentInChildren<DS_SkinnedDecalsMeshRenderer>());
    }

    [Fact]
    public void the_material_factory_caches_one_material_per_shader_until_disposed()
    {
        var factory = new MaterialFactory();
        var material = factory.Get("Unlit/Texture");
        Assert.Same(material, factory.Get("Unlit/Texture"));
        Assert.Equal("PostFX - Texture", material.name);
        Assert.Equal(HideFlags.DontSave, material.hideFlags);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/No Such Shader"));

        factory.Dispose();
        // Dispose destroys the cached material, so the next Get builds a new one.
        Assert.True(material == null);
        Assert.NotSame(material, factory.Get("Unlit/Texture"));
    }
}
