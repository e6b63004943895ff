/*
 * Double-dispatch pair: a target accepts an extender, and the extender then extends that target
 * using extra arguments.
 */
using System;

namespace VeldeVio.ExtensionUtil
{
    public interface IExtendType
    {
        Object Accept(IExtender extender, params Object[] args);
    }

    public interface IExtender
    {
        Object Extend(IExtendType target, params Object[] args);
    }
}
