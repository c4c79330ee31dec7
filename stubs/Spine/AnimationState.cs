// Stand-in for the Spine runtime's AnimationState: logs the animations set and queued; nothing plays.
using UnityEngine;

namespace Spine
{
    // Serializable so that Instantiate gives a copy its own instance, bound to the copy.
    [System.Serializable]
    public class AnimationState
    {
        readonly Component owner;

        public AnimationState(Component owner)
        {
            this.owner = owner;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            EngineHost.Emit(owner.gameObject.name + ": spine animation " + animationName + (loop ? " (loop)" : ""));
            return new TrackEntry(trackIndex, animationName, loop);
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            EngineHost.Emit(owner.gameObject.name + ": then spine animation " + animationName + (loop ? " (loop)" : ""));
            return new TrackEntry(trackIndex, animationName, loop);
        }
    }
}
