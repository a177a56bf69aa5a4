// Stand-in for DigitalRubyShared (the FingersLite gestures library): the game only imports its namespace, which a referencing assembly sees only through a type in it.
namespace DigitalRubyShared
{
    internal class Placeholder
    {
    }
}
