// Stand-in for the Spine Unity runtime's SkeletonGraphic (UI skeleton): applies initialSkinName on Initialize and logs animations; nothing is drawn.
using UnityEngine.UI;

namespace Spine.Unity
{
    /// <summary>
    /// Overwrite keeps this Skeleton and only reapplies the skin; Spine rebuilds it from
    /// skeletonDataAsset.
    /// </summary>
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;

        Skeleton skeleton;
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

        public void Initialize(bool overwrite)
        {
            if (skeleton == null)
            {
                skeleton = new Skeleton(this);
            }
            else if (!overwrite)
            {
                return;
            }
            if (!string.IsNullOrEmpty(initialSkinName))
            {
                skeleton.SetSkin(initialSkinName);
            }
        }
    }
}
