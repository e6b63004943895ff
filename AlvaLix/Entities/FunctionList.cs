/*
 * Answers permission questions from a function query's item list. Each Allow property names one
 * function code and asks the shared IsExist lookup whether any returned item carries that code.
 * The query is kept from construction and read again on every property access, so a result
 * reflects the items the query holds at that moment.
 */
using System;
using System.Collections.Generic;
using AlvaLix.Xmpp.Protocol.Iq.Sys;

namespace AlvaLix.Entities
{
    public class FunctionList
    {
        private FunctionQuery fquery;

        public FunctionList(FunctionQuery fquery)
        {
            this.fquery = fquery;
        }

        public Boolean AllowCall
        {
            get { return IsExist("ALLOW_CALL"); }  
        }

        public Boolean AllowFax
        {
            get { return IsExist("ALLOW_FAX"); }
        }

        public Boolean AllowSMS
        {
            get { return IsExist("ALLOW_SMS"); }
        }

        public Boolean AllowQuestion
        {
            get { return IsExist("ALLOW_QUESTION"); }
        }

        public Boolean AllowRecordMsg
        {
            get { return IsExist("ALLOW_RECORDMSG"); }
        }

        public Boolean AllowBBS
        {
            // Looks up ALLOW_ELECTRONALERT; the property name does not spell the code.
            get { return IsExist("ALLOW_ELECTRONALERT"); }
        }

        public Boolean AllowCreateWorkGroup
        {
            get { return IsExist("ALLOW_CREATEWORKGROUP"); }
        }

        private Boolean IsExist(String itemName)
        {
            List<FunctionItem> itemList = fquery.GetItemList();
            foreach (FunctionItem item in itemList)
            {
                // The comparison ignores case, so allow_call matches ALLOW_CALL. An empty list
                // falls through to false.
                if (0 == String.Compare(item.FunctionCode, itemName,true))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
