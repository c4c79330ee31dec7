// Stand-in for the Spine runtime's Bone: no pose; its world position is its skeleton's transform position.
namespace Spine
{
    public class Bone
    {
    }
}
