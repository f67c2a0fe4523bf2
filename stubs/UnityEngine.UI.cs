// Stand-in for UnityEngine.UI: only the Graphic base type, which the game names in an alias.
namespace UnityEngine.UI
{
public class Graphic : Behaviour { }
}
