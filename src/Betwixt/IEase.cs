/*
 * Declares an easing delegate over a percent and an interface offering in, out and in-out curves.
 */
namespace Betwixt
{

    public delegate float EaseFunc(float percent);


    public interface IEase
    {
        [Annotations.UsedImplicitly]
        float In(float percent);
        [Annotations.UsedImplicitly]
        float Out(float percent);
        [Annotations.UsedImplicitly]
        float InOut(float percent);
    }
}
