/*
 * Generic delegate that interpolates between start and end by a percent.
 */
namespace Betwixt
{
    public delegate T LerpFunc<T>(T start, T end, float percent);
}
