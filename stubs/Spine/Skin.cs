// Stand-in for the Spine runtime's Skin: a named skin; which skins a skeleton holds is set by the scene setup.
namespace Spine
{
    public class Skin
    {
        public string Name { get; private set; }

        public Skin(string name)
        {
            Name = name;
        }
    }
}
