using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.XenithServices.Native
{
    /// <summary>
    /// Stands where Module1's DllImport attributes stand: the functions are linked into this assembly (C# partial methods).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class LinkedImportAttribute : Attribute
    {
        public LinkedImportAttribute(string dllName)
        {
        }

        public string EntryPoint { get; set; }

        public bool SetLastError { get; set; }

        public CallingConvention CallingConvention { get; set; }
    }
}
