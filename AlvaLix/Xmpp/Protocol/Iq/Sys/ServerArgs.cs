/*
 * Reads server settings out of an XMPP data form and exposes them as typed properties. Each getter
 * looks up its field by key when called, parses numbers and falls back to a default when the field
 * is absent. The two photo sizes are fixed and do not come from the form.
 */
using System;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    public class ServerArgs
    {
        /// <summary>
        /// Only a reference is stored and nothing is cached, so each getter reads whatever the form
        /// holds at call time.
        /// </summary>
        private agsXMPP.protocol.x.data.Data data;

        public ServerArgs(agsXMPP.protocol.x.data.Data data)
        {
            this.data = data;
        }

        public int ConsolePort
        {
            get
            {
                string value = data.GetFieldValue("adminConsole.port");
                if (!string.IsNullOrEmpty(value))
                {
                    // int.Parse throws on text that is not a number or is out of range, such as
                    // "80a". Only null or empty text falls back to the default.
                    return int.Parse(value);
                }
                return AlvaLix.Setting.DefaultSetting.WEB_PORT;
            }
        }

        public string CompanyName
        {
            get
            {
                // The ?? operator only replaces null, so an empty field value is returned as an
                // empty string.
                return data.GetFieldValue("rt.company.name")??"KIM";
            }
        }

        public string CompanyShortName
        {
            get
            {
                return data.GetFieldValue("rt.short.company.name")??"KIM";
            }
        }

        public string[] ServerIpAddresses
        {
            get
            {
                string value = data.GetFieldValue("server.ipAddresses");
                if (!string.IsNullOrEmpty(value))
                {
                    // Split keeps spaces and empty entries, so "a, b" gives "a" and " b".
                    return value.Split(',');
                }
                // When the field is missing or empty, callers get null rather than an empty array.
                return null;
            }
        }


        public string MeetingServer
        {
            get
            {
                return data.GetFieldValue("rt.meeting.server");
            }
        }

        public int MeetingServerPort
        {
            get
            {
                string value = data.GetFieldValue("rt.meeting.server.port");
                if (!string.IsNullOrEmpty(value))
                {
                    return int.Parse(value);
                }
                return AlvaLix.Setting.DefaultSetting.VIDEO_MEETING_SERVER_DEFAULT_PORT;
            }
        }


        public int MeetingMaxCount
        {
            get
            {
                string value = data.GetFieldValue("rt.meeting.session.limit");
                if (!string.IsNullOrEmpty(value))
                {
                    return int.Parse(value);
                }
                // When the field is unset, the limit is 0.
                return 0;
            }
        }

        /// <summary>
        /// 小头像
        /// </summary>
        public System.Drawing.Size SmallPhotoSize
        {
            get
            {
                // This size is fixed and does not depend on the form.
                return new System.Drawing.Size(50,50);
            }
        }

        /// <summary>
        /// 大头像
        /// </summary>
        public System.Drawing.Size BigPhotoSize
        {
            get
            {
                return new System.Drawing.Size(100, 100);
            }
        }

       
    }
}
