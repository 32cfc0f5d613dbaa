// STAND-IN, not the real thing: the C++/CLI runtime support (<CrtImplementationDetails>) that the module
// startup and shutdown code of Module1 names. That code has no module initializer in this assembly, so it never runs;
// these types keep it whole.
using System;
using System.Collections.Generic;

namespace CrtImplementationDetails
{
    internal class Progress
    {
        internal enum State
        {
            NotStarted,
            Started,
            Completed
        }
    }

    /// <summary>The language support object of the module: a string handle (the current load error message) at +0.</summary>
    internal struct LanguageSupport { }

    /// <summary>The module whose handle the startup code resolves method tokens in.</summary>
    internal class ThisModule { }

    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message)
            : base(message)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException { get; private set; }
    }

    /// <summary>Runs the registered handlers when the process exits, the last registered first.</summary>
    internal class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private readonly Stack<EventHandler> _handlers = new Stack<EventHandler>();

        private ModuleUninitializer()
        {
            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (_handlers)
            {
                _handlers.Push(handler);
            }
        }

        private void OnProcessExit(object sender, EventArgs e)
        {
            lock (_handlers)
            {
                while (_handlers.Count > 0)
                {
                    _handlers.Pop()(sender, e);
                }
            }
        }
    }
}
