// Stand-in for the Spine runtime's Slot: a named attachment point and its bone.
namespace Spine
{
    public class Slot
    {
        public string Name { get; private set; }
        public Bone Bone { get; private set; }

        public Slot(string name)
        {
            Name = name;
            Bone = new Bone();
        }
    }
}
