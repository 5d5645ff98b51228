/*
 * Registers shaders with new Shader so that Shader.Find can find them. Then it expects
 * MaterialFactory.Get to return one cached material per shader, named "PostFX - " plus the last
 * part of the shader name and marked DontSave. It also expects Dispose to destroy each material,
 * even one for a shader found only on a retry.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class MaterialFactoryTest : SceneTest
{
    [Fact]
    public void GetCachesOneMaterialPerShaderAndDisposeDestroysThem()
    {
        new Shader("Hidden/Post FX/Bloom");
        new Shader("Grain");
        var factory = new MaterialFactory();

        var bloom = factory.Get("Hidden/Post FX/Bloom");
        var grain = factory.Get("Grain");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal("PostFX - Grain", grain.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);

        // A shader that cannot be found throws and is not cached, so it is searched again.
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        new Shader("Hidden/Missing");
        var found = factory.Get("Hidden/Missing");

        factory.Dispose();
        Assert.True(bloom == null && grain == null && found == null);
    }
}
