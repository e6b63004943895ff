/*
 * Names an action's target by assembly, class and method, with the argument values to pass it.
 */
using System;

namespace SyviZo.Interface
{
    public interface IActionInfo
    {
        string Uri { get; set; }
        bool IsOwner { get; }

        string AssemblyName { get; set; }

        string ClassFullName { get; set; }

        string MethodName { get; set; }

        string ActionType { get; set; }

        object[] ActionArguments { get; set; }
    }
}
