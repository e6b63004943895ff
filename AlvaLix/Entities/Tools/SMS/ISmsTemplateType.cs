/*
 * A named SMS template category holding its templates.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities.Tools.SMS
{
    public interface ISmsTemplateType
    {
        long Id { get; set; }

        string Name { get; set; }

        /// <summary>
        /// Only the reference is read-only; callers can still add to or remove from the list.
        /// </summary>
        List<ISmsTemplate> Templates { get; }
    }
}
