/*
 * Adapts a log4net logger to the library's ILogger interface. Every member passes its arguments
 * straight to the wrapped log4net.ILog. Level checks, formatting and appender output therefore all
 * follow the configuration of the repository that logger came from. The class adds no state beyond
 * the wrapped instance and no checks of its own.
 */
using System;

namespace ZenraNix.DataAPI.Logging
{
    internal class Log4NetLogger : ILogger
    {
        /// <summary>
        /// Set once in the constructor and never replaced. If null is passed in, it is stored, and
        /// the first member call throws a NullReferenceException.
        /// </summary>
        private readonly log4net.ILog _log4netLogger;

        public Log4NetLogger(log4net.ILog log4netLogger)
        {
            _log4netLogger = log4netLogger;
        }

        /// <summary>
        /// The Is...Enabled properties let callers skip building costly messages when a level is
        /// off. Each read asks the wrapped logger, and nothing is cached here.
        /// </summary>
        public bool IsDebugEnabled
        {
            get
            {
                return _log4netLogger.IsDebugEnabled;
            }
        }

        public bool IsErrorEnabled
        {
            get
            {
                return _log4netLogger.IsErrorEnabled;
            }
        }

        public bool IsFatalEnabled
        {
            get
            {
                return _log4netLogger.IsFatalEnabled;
            }
        }

        public bool IsInfoEnabled
        {
            get
            {
                return _log4netLogger.IsInfoEnabled;
            }
        }

        public bool IsWarnEnabled
        {
            get
            {
                return _log4netLogger.IsWarnEnabled;
            }
        }

        /// <summary>
        /// The message is an object, not a string. log4net renders it to text only when the Debug
        /// level is enabled.
        /// </summary>
        public void Debug(object message)
        {
            _log4netLogger.Debug(message);
        }

        /// <summary>
        /// The exception is passed separately from the message, so the layout can print its type
        /// and stack trace after the message text.
        /// </summary>
        public void Debug(object message, Exception exception)
        {
            _log4netLogger.Debug(message, exception);
        }

        /// <summary>
        /// The Format overloads use composite format placeholders. For example, "{0} took {1} ms"
        /// with "load" and 12 logs "load took 12 ms".
        /// </summary>
        public void DebugFormat(string format, object arg0)
        {
            _log4netLogger.DebugFormat(format,arg0);
        }

        /// <summary>
        /// The params overload accepts any number of arguments. The fixed-arity overloads for one
        /// to three arguments let callers avoid building an array.
        /// </summary>
        public void DebugFormat(string format, params object[] args)
        {
            _log4netLogger.DebugFormat(format, args);
        }

        /// <summary>
        /// This overload formats with the given provider, such as a culture that controls how
        /// numbers and dates are written. The overloads without a provider use log4net's default.
        /// </summary>
        public void DebugFormat(IFormatProvider provider, string format, params object[] args)
        {
            _log4netLogger.DebugFormat(provider, format, args);
        }

        public void DebugFormat(string format, object arg0, object arg1)
        {
            _log4netLogger.DebugFormat(format, arg0, arg1);
        }

        public void DebugFormat(string format, object arg0, object arg1, object arg2)
        {
            _log4netLogger.DebugFormat(format, arg0, arg1, arg2);
        }

        /// <summary>
        /// The Error overloads repeat the Debug set exactly, differing only in the level they write
        /// at. Fatal, Info and Warn below do the same.
        /// </summary>
        public void Error(object message)
        {
            _log4netLogger.Error(message);
        }

        public void Error(object message, Exception exception)
        {
            _log4netLogger.Error(message, exception);
        }

        public void ErrorFormat(string format, object arg0)
        {
            _log4netLogger.ErrorFormat(format, arg0);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            _log4netLogger.ErrorFormat(format, args);
        }

        public void ErrorFormat(IFormatProvider provider, string format, params object[] args)
        {
            _log4netLogger.ErrorFormat(provider, format, args);
        }

        public void ErrorFormat(string format, object arg0, object arg1)
        {
            _log4netLogger.ErrorFormat(format, arg0, arg1);
        }

        public void ErrorFormat(string format, object arg0, object arg1, object arg2)
        {
            _log4netLogger.ErrorFormat(format, arg0, arg1, arg2);
        }

        /// <summary>
        /// Fatal is the highest of the five levels, so it is the last to be suppressed as the
        /// threshold is raised.
        /// </summary>
        public void Fatal(object message)
        {
            _log4netLogger.Fatal(message);
        }

        public void Fatal(object message, Exception exception)
        {
            _log4netLogger.Fatal(message, exception);
        }

        public void FatalFormat(string format, object arg0)
        {
            _log4netLogger.FatalFormat(format, arg0);
        }

        public void FatalFormat(string format, params object[] args)
        {
            _log4netLogger.FatalFormat(format, args);
        }

        public void FatalFormat(IFormatProvider provider, string format, params object[] args)
        {
            _log4netLogger.FatalFormat(provider, format, args);
        }

        public void FatalFormat(string format, object arg0, object arg1)
        {
            _log4netLogger.FatalFormat(format, arg0, arg1);
        }

        public void FatalFormat(string format, object arg0, object arg1, object arg2)
        {
            _log4netLogger.FatalFormat(format, arg0, arg1, arg2);
        }

        /// <summary>
        /// Info sits between Debug and Warn. With the threshold at Info, the Debug calls above are
        /// dropped, but these are kept.
        /// </summary>
        public void Info(object message)
        {
            _log4netLogger.Info(message);
        }

        public void Info(object message, Exception exception)
        {
            _log4netLogger.Info(message, exception);
        }

        public void InfoFormat(string format, object arg0)
        {
            _log4netLogger.InfoFormat(format, arg0);
        }

        public void InfoFormat(string format, params object[] args)
        {
            _log4netLogger.InfoFormat(format, args);
        }

        public void InfoFormat(IFormatProvider provider, string format, params object[] args)
        {
            _log4netLogger.InfoFormat(provider, format, args);
        }

        public void InfoFormat(string format, object arg0, object arg1)
        {
            _log4netLogger.InfoFormat(format, arg0, arg1);
        }

        public void InfoFormat(string format, object arg0, object arg1, object arg2)
        {
            _log4netLogger.InfoFormat(format, arg0, arg1, arg2);
        }

        /// <summary>
        /// Warn sits just below Error. A threshold of Warn keeps these, Error and Fatal, and drops
        /// Info and Debug.
        /// </summary>
        public void Warn(object message)
        {
            _log4netLogger.Warn(message);
        }

        public void Warn(object message, Exception exception)
        {
            _log4netLogger.Warn(message, exception);
        }

        public void WarnFormat(string format, object arg0)
        {
            _log4netLogger.WarnFormat(format, arg0);
        }

        public void WarnFormat(string format, params object[] args)
        {
            _log4netLogger.WarnFormat(format, args);
        }

        public void WarnFormat(IFormatProvider provider, string format, params object[] args)
        {
            _log4netLogger.WarnFormat(provider, format, args);
        }

        public void WarnFormat(string format, object arg0, object arg1)
        {
            _log4netLogger.WarnFormat(format, arg0, arg1);
        }

        public void WarnFormat(string format, object arg0, object arg1, object arg2)
        {
            _log4netLogger.WarnFormat(format, arg0, arg1, arg2);
        }
    }
}
