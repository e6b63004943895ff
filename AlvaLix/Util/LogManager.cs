/*
 * Sends the program's log messages through one log4net logger, with a pair of methods for each
 * level: error, warn, info and debug. The exception overloads fold the exception's message and
 * full text into one multi-line entry. AddDatabaseError builds a sentence from the table name and
 * action, then logs it through AddError.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using log4net;
using log4net.Config;

namespace AlvaLix.Util
{
    /// <summary>
    /// 日志管理器
    /// </summary>
    public sealed class LogManager
    {
        /// <summary>
        /// GetCurrentMethod().DeclaringType is this class, so every message goes to a logger named
        /// after AlvaLix.Util.LogManager, and log4net configuration filters on that name.
        /// </summary>
        public static readonly ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 空方法的Key
        /// </summary>
        public const int EmptyFunctionKey = -1;
        /// <summary>
        /// 匿名用户的Key
        /// </summary>
        public const int AnonymouseUserKey = -1;

        public static void AddError(string errorMessage)
        {
            // Each method checks whether its level is enabled before building the text, so no
            // concatenation happens when the level is off.
            if (Logger.IsErrorEnabled)
            {
                Logger.Error(errorMessage);
            }
        }

        public static void AddError(string errorMessage, Exception ex)
        {
            if (Logger.IsErrorEnabled)
            {
                // Only this overload accepts a null exception. The warn, info and debug overloads
                // read ex.Message directly, so a null exception makes them throw.
                if (ex == null)
                {
                    Logger.Error(errorMessage);
                }
                else
                {
                    // The entry lists the message, the exception type, its message, and then
                    // ToString(), which repeats the type and message and adds the stack trace.
                    Logger.Error(errorMessage + Environment.NewLine + ex.GetType() + Environment.NewLine + ex.Message + Environment.NewLine + ex.ToString());
                }
            }
        }

        public static void AddWarn(string warnMessage)
        {
            if (Logger.IsWarnEnabled)
            {
                Logger.Warn(warnMessage);
            }
        }

        public static void AddWarn(string warnMessage, Exception ex)
        {
            if (Logger.IsWarnEnabled)
            {
                Logger.Warn(warnMessage + Environment.NewLine + ex.Message + Environment.NewLine + ex.ToString());
            }
        }

        public static void AddInfo(string infoMessage)
        {
            if (Logger.IsInfoEnabled)
            {
                Logger.Info(infoMessage);
            }
        }

        public static void AddInfo(string infoMessage, Exception ex)
        {
            if (Logger.IsInfoEnabled)
            {
                Logger.Info(infoMessage + Environment.NewLine + ex.Message + Environment.NewLine + ex.ToString());
            }
        }

        public static void AddDebug(string debugMessage)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(debugMessage);
            }
        }

        public static void AddDebug(string debugMessage, Exception ex)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(debugMessage + Environment.NewLine + ex.Message + Environment.NewLine + ex.ToString());
            }
        }

        public static void AddDatabaseError(string objectName, DatabaseAction dbAction, Exception ex)
        {
            string actionMessage = string.Empty;
            // An action outside these four cases leaves the text empty, but the exception is still
            // logged.
            switch (dbAction)
            {
                case DatabaseAction.Select:
                    actionMessage = "Error occurred when retrieve data from table " + objectName;
                    break;
                case DatabaseAction.Insert:
                    actionMessage = "Error occurred when insert data to table " + objectName;
                    break;
                case DatabaseAction.Update:
                    actionMessage = "Error occurred when update data to table " + objectName;
                    break;
                case DatabaseAction.Delete:
                    actionMessage = "Error occurred when delete data from table " + objectName;
                    break;
            }

            AddError(actionMessage, ex);
        }
    }
}
