// Stand-in for the Spine Unity runtime's SkeletonAnimator: a SkeletonRenderer driven by an Animator.
namespace Spine.Unity
{
    public class SkeletonAnimator : SkeletonRenderer
    {
    }
}
