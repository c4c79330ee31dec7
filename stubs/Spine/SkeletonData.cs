// Stand-in for the Spine runtime's SkeletonData: holds the skins the scene setup adds.
namespace Spine
{
    public class SkeletonData
    {
        public ExposedList<Skin> Skins { get; private set; }

        public SkeletonData()
        {
            Skins = new ExposedList<Skin>();
        }
    }
}
