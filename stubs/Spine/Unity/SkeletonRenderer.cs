// Stand-in for the Spine Unity runtime's SkeletonRenderer: holds a Skeleton and applies initialSkinName on Initialize; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public Skeleton skeleton;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        /// <summary>
        /// Overwrite keeps the same Skeleton and reapplies the skin, whereas Spine rebuilds it from
        /// skeletonDataAsset.
        /// </summary>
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
