/*
 * Declares an internal class with no members in the BravaRen namespace.
 */
namespace BravaRen
{
    class ChavesConstantes
    {
    }
}
