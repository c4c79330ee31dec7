// Namespaces that scripts name in `using` lines and that hold nothing yet.
namespace Guardians
{
}

namespace Commands
{
}

namespace Controllers
{
}

namespace Enemies
{
}
