/*
 * Position element that holds id, name, level and outside-line access attributes on a position
 * node.
 */
using System;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Structure
{
    public class PositionS : Element
    {
        public PositionS()
        {
            TagName = "position";
        }

        /// <summary>
        /// 职位编号
        /// </summary>
        public long Id
        {
            get { return GetAttributeLong("id");}
            set { SetAttribute("id", value); }
        }

        /// <summary>
        /// 职位名称
        /// </summary>
        public String Name
        {
            get { return GetAttribute("name"); }
            set { SetAttribute("name", value); }
        }

        /// <summary>
        ///职位级别
        /// </summary>
        public int Level
        {
            get { return GetAttributeInt("level"); }
            set { SetAttribute("level", value); }
        }

        /// <summary>
        /// 外线权限
        /// </summary>
        public Boolean AllowAccess
        {
            // Expects allowAccess to be present. GetAttributeBool yields a nullable, and .Value on
            // null throws, whereas DepartmentS falls back to true.
            get { return GetAttributeBool("allowAccess").Value; }
            set { SetAttribute("allowAccess", value); }
        }
    }
}
