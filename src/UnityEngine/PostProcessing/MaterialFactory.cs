/*
 * Caches one material per shader name, built on first request, and destroys them all on Dispose.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                // A shader name that Shader.Find cannot resolve throws instead of caching
                // anything.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // Names the material after the last path segment, so "Hidden/Post FX/Bloom" gives
                // "PostFX - Bloom"; DontSave keeps it out of saved scenes.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var mat in m_Materials.Values)
                GraphicsUtils.Destroy(mat);

            // After clearing, the factory can be used again, and later Get calls create fresh
            // materials.
            m_Materials.Clear();
        }
    }
}
