// Stand-in for the Edelweiss decal package that the DS_* scripts derive from. It builds no meshes:
// a decals component only gives itself a renderer on a child object when it starts, through the
// factory method that DS_Decals and DS_SkinnedDecals override.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class DecalProjectorComponent : MonoBehaviour { }

    public class DecalProjectorGroup : MonoBehaviour { }

    public class DecalsMeshRenderer : MonoBehaviour { }

    public class Decals : MonoBehaviour
    {
        protected virtual DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject) =>
            a_GameObject.AddComponent<DecalsMeshRenderer>();

        void Start()
        {
            var child = new GameObject("Decals Mesh Renderer");
            child.transform.SetParent(transform);
            AddDecalsMeshRendererComponentToGameObject(child);
        }
    }

    public class SkinnedDecalProjectorComponent : MonoBehaviour { }

    public class SkinnedDecalProjectorGroup : MonoBehaviour { }

    public class SkinnedDecalsMeshRenderer : MonoBehaviour { }

    public class SkinnedDecals : MonoBehaviour
    {
        protected virtual SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject) =>
            a_GameObject.AddComponent<SkinnedDecalsMeshRenderer>();

        void Start()
        {
            var child = new GameObject("Skinned Decals Mesh Renderer");
            child.transform.SetParent(transform);
            AddSkinnedDecalsMeshRendererComponentToGameObject(child);
        }
    }
}
