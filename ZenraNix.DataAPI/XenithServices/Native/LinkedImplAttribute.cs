using System;

namespace ZenraNix.DataAPI.XenithServices.Native
{
    /// <summary>
    /// Stands where Module1's MethodImpl(Unmanaged) attributes stand: the functions are managed code here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class LinkedImplAttribute : Attribute
    {
        public LinkedImplAttribute(System.Runtime.CompilerServices.MethodImplOptions options)
        {
        }
    }
}
