// Stand-in for the Spine Unity runtime's SkeletonDataAsset: holds atlas assets; Clear drops nothing, there is no cache.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAsset[] atlasAssets = new AtlasAsset[0];

        public void Clear()
        {
        }
    }
}
