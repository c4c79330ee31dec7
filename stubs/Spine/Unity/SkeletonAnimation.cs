// Stand-in for the Spine Unity runtime's SkeletonAnimation: a SkeletonRenderer with an AnimationState that logs.
namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer
    {
        AnimationState state;

        public AnimationState AnimationState
        {
            get
            {
                if (state == null)
                {
                    state = new AnimationState(this);
                }
                return state;
            }
        }
    }
}
