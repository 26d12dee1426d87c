/*
 * Caches one Material per shader name. Get builds it on first request from Shader.Find, throws
 * ArgumentException when no shader has that name, and afterwards returns the cached instance.
 * Dispose destroys every cached material through GraphicsUtils.Destroy and empties the cache, so a
 * later Get builds fresh ones.
 */
namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : System.IDisposable
    {
        private System.Collections.Generic.Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new System.Collections.Generic.Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material result;
            if (!m_Materials.TryGetValue(shaderName, out result))
            {
                Shader shader = Shader.Find(shaderName);
                if (shader == null) throw new System.ArgumentException(string.Format("Shader not found ({0})", shaderName));
                // The name keeps only the text after the last slash, so "Hidden/Post FX/Bloom"
                // becomes "PostFX - Bloom"; DontSave keeps the material out of saved scenes.
                result = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };
                m_Materials.Add(shaderName, result);
            }

            return result;
        }

        public void Dispose()
        {
            foreach (Material material in m_Materials.Values)
            {
                GraphicsUtils.Destroy(material);
            }
            m_Materials.Clear();
        }
    }
}
