/*
 * Declares an InteractiveObject subclass with no members of its own, so every behaviour comes from
 * the base class.
 */
namespace Prinelix
{
    public class InteractiveObject_COCONUT : InteractiveObject
    {
    }
}
