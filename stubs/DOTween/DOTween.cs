// Stand-in for DOTween: the game only imports its namespace, which a referencing assembly sees only through a type in it.
namespace DG.Tweening
{
    internal class Placeholder
    {
    }
}
