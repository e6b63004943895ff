/*
 * A contact list control raising events on selection change and item double-click, with properties
 * for reading its current selection.
 */
using System;
using System.Collections.Generic;

using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Contact.Select
{
    public interface IResultList
    {
        event EventHandler SelectItemChanged;

        event EventHandler SelectItemDoubleClick;

        /// <summary>
        /// 只返回被选中的第一个联系人
        /// </summary>
        IContact SelectItem { get; }

        /// <summary>
        /// 返回所有的联系人列表
        /// </summary>
        List<IContact> SelectItemList { get; }
    }
}
