/*
 * Reads one spreadsheet row into a contact for the ImportManager base class, which points each
 * column object at the current row and then calls ImportRow. Six column objects map sheet headers
 * to contact fields, and ImportRow reads them in order, returning null with errMsg set at the
 * first failure. A non-empty mobile number must also pass CommonUtil.MobileNoMatch.
 */
using System;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource.Properties;
using AlvaLix.Util;

namespace AlvaLix.Entities.Import
{
    /// <summary>
    /// 联系人导入管理类
    /// </summary>
    public class ContactImportManager : ImportManager
    {
        /// <summary>
        /// Column names must match the sheet headers exactly. Name and mobile are required.
        /// </summary>
        private StringColumnInfo nameCol = new StringColumnInfo("姓名", true);
        /// <summary>
        /// Optional, so a sheet with no sex column, or an empty cell, gives Sex.Male through
        /// SexColumnInfo.Cast rather than an error.
        /// </summary>
        private SexColumnInfo sexCol = new SexColumnInfo("性别", false);
        private DateTimeColumnInfo birthCol = new DateTimeColumnInfo("出生日期", false);
        private StringColumnInfo departCol = new StringColumnInfo("部门", false);
        private StringColumnInfo positionCol = new StringColumnInfo("职位", false);
        private StringColumnInfo mobileCol = new StringColumnInfo("手机", true);

        protected override IColumnInfo[] GetColumns()
        {
            // These must be the same field instances that ImportRow reads, since the base class
            // sets CurrentRow only on what this returns; new objects here would leave the fields
            // without a row.
            return new IColumnInfo[] { nameCol, sexCol, this.birthCol, departCol, positionCol, mobileCol };
        }

        /// <summary>
        /// Each field stops at the first error, which GetValue reports by setting errMsg to
        /// non-null.
        /// </summary>
        protected override IContact ImportRow(ref String errMsg)
        {
            try
            {
                IContact newItem = new TempContact(nameCol.GetValue(ref errMsg));
                if (!String.IsNullOrEmpty(errMsg)) return null;
                newItem.Sex = sexCol.GetValue(ref errMsg);
                if (!String.IsNullOrEmpty(errMsg)) return null;
                newItem.Birthday = birthCol.GetValue(ref errMsg);
                if (!String.IsNullOrEmpty(errMsg)) return null;
                newItem.DepartmentName = departCol.GetValue(ref errMsg);
                if (!String.IsNullOrEmpty(errMsg)) return null;
                newItem.Position = positionCol.GetValue(ref errMsg);
                if (!String.IsNullOrEmpty(errMsg)) return null;
                string mobile = mobileCol.GetValue(ref errMsg);
                if (!String.IsNullOrEmpty(errMsg)) return null;
                // An empty mobile passes. Only a non-empty number that fails
                // CommonUtil.MobileNoMatch is rejected.
                if(!String.IsNullOrEmpty(mobile) && !CommonUtil.MobileNoMatch(mobile))
                {
                    errMsg = Resources.MSG227;
                    return null;
                }
                newItem.Mobile = mobile;
                return newItem;
            }
            catch (Exception e)
            {
                // Any other exception also becomes errMsg, which the base class then prefixes with
                // the row number before it stops the import.
                errMsg = e.Message;
                return null;
            }
        }

    }
}
