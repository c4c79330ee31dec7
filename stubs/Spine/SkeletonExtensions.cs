// Stand-in for the Spine Unity runtime's SkeletonExtensions (kept in namespace Spine so `using Spine;` reaches it):
// bones have no pose here, so a bone's world position is the skeleton's transform position.
using UnityEngine;

namespace Spine
{
    public static class SkeletonExtensions
    {
        public static Vector3 GetWorldPosition(this Bone bone, Transform parentTransform)
        {
            return parentTransform.position;
        }
    }
}
