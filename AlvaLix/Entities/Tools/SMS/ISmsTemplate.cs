/*
 * An SMS template with text, a creator and a link to its template type.
 */
using System;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities.Tools.SMS
{
    public interface ISmsTemplate 
    {
        long Id { get; set; }

        string Title { get; set; }

        string Content { get; set; }

        ISmsTemplateType Type { get; set; }

        /// <summary>
        /// Nullable, so a template may carry no creation date.
        /// </summary>
        DateTime? Createdate { get; set; }

        string Created { get; set; }
    }
}
