/*
 * Marker attribute for classes; it carries no data beyond its presence.
 */
using System;

namespace ZenraNix.DataAPI.DataProvider
{
    [AttributeUsage(AttributeTargets.Class)]
    public class IgnoreProviderServiceAttribute : Attribute
    {
        public IgnoreProviderServiceAttribute() { }   
    }
}
