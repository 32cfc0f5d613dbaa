using System.Threading.Tasks;

namespace ZenraNix.DataAPI.Common.Threading
{
    /// <summary>
    /// Task helpers of the .NET 4.0 era.
    /// </summary>
    internal static class TaskEx
    {
        public static Task Delay(int millisecondsDelay)
        {
            return Task.Delay(millisecondsDelay);
        }
    }
}
