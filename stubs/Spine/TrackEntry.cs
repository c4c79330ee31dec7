// Stand-in for the Spine runtime's TrackEntry: records which animation was queued on which track.
namespace Spine
{
    public class TrackEntry
    {
        public int TrackIndex { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; private set; }

        public TrackEntry(int trackIndex, string animationName, bool loop)
        {
            TrackIndex = trackIndex;
            AnimationName = animationName;
            Loop = loop;
        }
    }
}
