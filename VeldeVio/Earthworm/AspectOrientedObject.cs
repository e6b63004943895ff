/*
 * Abstract ContextBoundObject base, so calls into subclasses can be intercepted at context
 * boundaries.
 */
using System;

namespace VeldeVio.Earthworm
{
    public abstract class AspectOrientedObject : System.ContextBoundObject
    {
        protected AspectOrientedObject() { }
    }
}
