namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Orders intervals by their type, then by their multiplier.
    /// </summary>
    internal static class IntervalHelper
    {
        public static int CompareIntervals(IInterval x, IInterval y)
        {
            int c = x.IntervalType.CompareTo(y.IntervalType);
            return c != 0 ? c : x.Multiplier.CompareTo(y.Multiplier);
        }
    }
}
