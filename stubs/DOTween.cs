// Stand-in for the DOTween library's namespace (not its code): the scripts name it and call nothing in it.
namespace DG.Tweening
{
}
