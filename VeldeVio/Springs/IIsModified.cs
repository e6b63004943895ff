/*
 * Dirty flag that ModificationAdvice raises when a setter changes a property.
 */
using System;

namespace VeldeVio.Springs
{
    public interface IIsModified
    {
        Boolean IsModified { get; set; }
    }
}
