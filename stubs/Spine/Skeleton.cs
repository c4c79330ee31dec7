// Stand-in for the Spine runtime's Skeleton: records the skin set and logs it; nothing is drawn.
using UnityEngine;

namespace Spine
{
    // Serializable so that Instantiate gives a copy its own instance, bound to the copy.
    [System.Serializable]
    public class Skeleton
    {
        readonly Component owner;

        public SkeletonData Data { get; private set; }
        public Skin Skin { get; private set; }

        public Skeleton(Component owner)
        {
            this.owner = owner;
            Data = new SkeletonData();
        }

        public void SetSkin(string skinName)
        {
            if (Skin != null && Skin.Name == skinName)
            {
                return;
            }
            Skin = System.Array.Find(Data.Skins.Items, s => s.Name == skinName) ?? new Skin(skinName);
            EngineHost.Emit(owner.gameObject.name + ": skin " + skinName);
        }

        public Slot FindSlot(string slotName)
        {
            return new Slot(slotName);
        }
    }
}
