// Stand-in for the Spine Unity runtime's AtlasAsset: Clear drops nothing, there is no cache.
using UnityEngine;

namespace Spine.Unity
{
    public class AtlasAsset : ScriptableObject
    {
        public void Clear()
        {
        }
    }
}
