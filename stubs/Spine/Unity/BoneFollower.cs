// Stand-in for the Spine Unity runtime's BoneFollower: holds the skeleton it follows; it does not move its object.
using UnityEngine;

namespace Spine.Unity
{
    public class BoneFollower : MonoBehaviour
    {
        public SkeletonRenderer skeletonRenderer;
    }
}
