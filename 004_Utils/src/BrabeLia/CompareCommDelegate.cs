/*
 * Declares generic delegates comparing two values of one type: one returns an int, one a bool.
 */
namespace BrabeLia
{
    public delegate int CompareCommDelegate<T>(T x, T y);
    public delegate bool CompareDelegate<T>(T x, T y);
}
