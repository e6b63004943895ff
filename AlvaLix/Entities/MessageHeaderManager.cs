/*
 * Extension methods that tag XMPP chat messages with SHIM headers for a custom type and a custom
 * value, and read them back. SetHeaderValue turns a CustomMsgType into a header constant through
 * GetCustomMsgConst. On the reading side, GetChatMsgType tells plain text from custom,
 * GetCustomMsgType maps the type header back to the enum and GetHeaderValue returns the value
 * header. Writer and readers share the CustomMessageFlag constants, so a type survives the round
 * trip only if both GetCustomMsgConst and GetCustomMsgType handle it.
 */
using System;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.shim;
using AlvaLix.Daos.Local;
using AlvaLix.Enums;

namespace AlvaLix.Entities
{
    public static class MessageHeaderManager
    {
        /// <summary>
        /// Any message without headers is TextChatMessage. One with a non-empty custom type header is
        /// CustomMessage.
        /// </summary>
        public static ChatMessageType GetChatMsgType(this Message messageS)
        {
            if (messageS.Headers == null)
                return ChatMessageType.TextChatMessage;
            Header header = messageS.Headers.GetHeader(CustomMessageFlag.CUSTOM_MESSAGE_TYPE);
            string typeValue = header.Value ?? string.Empty;
            // IsNullOrEmpty means a type header that is present but empty still counts as plain
            // text, as when SetHeaderValue writes one for an unmapped type.
            if (string.IsNullOrEmpty(typeValue))
                return ChatMessageType.TextChatMessage;
            return ChatMessageType.CustomMessage;
        }

        /// <summary>
        /// Maps the type header back to an enum value. Unknown or empty values give Undefined.
        /// </summary>
        public static CustomMsgType GetCustomMsgType(this Message messageS)
        {
            if (messageS.Headers == null)
                return CustomMsgType.Undefined;
            Header header = messageS.Headers.GetHeader(CustomMessageFlag.CUSTOM_MESSAGE_TYPE);
            string typeValue = header.Value ?? string.Empty;
            // This constant is the only one matched by prefix and is checked first. Any type value
            // that begins with it maps to OnlineToOffline before the exact comparisons below run;
            // every other constant must match in full.
            if (typeValue.StartsWith(CustomMessageFlag.ONLINE_TO_OFFLINE))
                return CustomMsgType.OnlineToOffline;
            else if (typeValue.Equals(CustomMessageFlag.OFFLINE_FILE_ACCEPTED))
                return CustomMsgType.OfflineFileAcceptSuccess;
            else if (typeValue.Equals(CustomMessageFlag.OFFLINE_FILE_REFUSED))
                return CustomMsgType.OfflineFileAcceptRefused;
            else if (typeValue.Equals(CustomMessageFlag.CHAT_IMAGE_FILE))
                return CustomMsgType.ChatImageMessage;
            else if (typeValue.Equals(CustomMessageFlag.OFFLINE_FILE_CANCEL))
                return CustomMsgType.OfflineFileCancel;
            else if (typeValue.Equals(CustomMessageFlag.CANCEL_TRANSFER))
                return CustomMsgType.FileCancelMessage;
            else if (typeValue.Equals(CustomMessageFlag.WORK_GROUP_CHANGE_SUBJECT))
                return CustomMsgType.WorkGroupSubjectChanged;
            else if (typeValue.Equals(CustomMessageFlag.WORK_GROUP_CHANGE_NAME))
                return CustomMsgType.WorkGroupNameChanged;
            else if (typeValue.Equals(CustomMessageFlag.WORK_GROUP_ADD_MEMBER))
                return CustomMsgType.WorkGroupAddMember;
            else if (typeValue.Equals(CustomMessageFlag.WORK_GROUP_DEL_MEMBER))
                return CustomMsgType.WorkGroupDelMember;
            else if (typeValue.Equals(CustomMessageFlag.WORK_GROUP_ADD_FILE))
                return CustomMsgType.WorkGroupAddFile;
            else if (typeValue.Equals(CustomMessageFlag.INPUT_STATUS))
                return CustomMsgType.InputStatus;
            else
                return CustomMsgType.Undefined;
        }

        public static void SetHeaderValue(this Message messageS, CustomMsgType customMsgType)
        {
            // Type only: passing null as the value means no value header is written.
            SetHeaderValue(messageS, customMsgType, null);
        }

        /// <summary>
        /// Round trip: SetHeaderValue(msg, ChatImageMessage, "abc") writes the type CHAT_IMAGE_FILE
        /// and the value "abc", after which GetChatMsgType gives CustomMessage, GetCustomMsgType
        /// gives ChatImageMessage and GetHeaderValue gives "abc".
        /// </summary>
        public static void SetHeaderValue(this Message messageS, CustomMsgType customMsgType, string customMsgValue)
        {
            // Replaces the whole Headers collection, so any earlier headers on the message are
            // dropped, and calling twice keeps only the last type and value.
            messageS.Headers = new Headers();
            string customMessageType = GetCustomMsgConst(customMsgType);
            // The type header is added even when the constant is empty.
            messageS.Headers.AddHeader(CustomMessageFlag.CUSTOM_MESSAGE_TYPE, customMessageType);
            // The value header is added only for non-empty text; when it is absent, GetHeaderValue
            // returns an empty string.
            if (!string.IsNullOrEmpty(customMsgValue))
                messageS.Headers.AddHeader(CustomMessageFlag.CUSTOM_MESSAGE_VALUE, customMsgValue);
        }

        public static string GetHeaderValue(this Message messageS)
        {
            if (messageS.Headers == null)
                return string.Empty;
            Header header = messageS.Headers.GetHeader(CustomMessageFlag.CUSTOM_MESSAGE_VALUE);
            // A missing value header, or one with a null value, gives an empty string, so callers
            // never get null.
            string typeValue = header != null ? (header.Value ?? string.Empty) : string.Empty;
            return typeValue;
        }

        /// <summary>
        /// Enum to header constant. Any type without a case here gives an empty string, and
        /// GetChatMsgType then reads that message as TextChatMessage.
        /// </summary>
        private static string GetCustomMsgConst(CustomMsgType customMsgType)
        {
            // Starts empty and the switch has no default, so unmatched values return it unchanged.
            string customMsgTypeConst = string.Empty;
            // WorkGroupAddMember, WorkGroupDelMember and Undefined have no case here, even though
            // GetCustomMsgType reads the first two back.
            switch (customMsgType)
            {
                case CustomMsgType.OnlineToOffline:
                    customMsgTypeConst = CustomMessageFlag.ONLINE_TO_OFFLINE;
                    break;
                case CustomMsgType.OfflineFileAcceptSuccess:
                    customMsgTypeConst = CustomMessageFlag.OFFLINE_FILE_ACCEPTED;
                    break;
                case CustomMsgType.OfflineFileAcceptRefused:
                    customMsgTypeConst = CustomMessageFlag.OFFLINE_FILE_REFUSED;
                    break;
                case CustomMsgType.ChatImageMessage:
                    customMsgTypeConst = CustomMessageFlag.CHAT_IMAGE_FILE;
                    break;
                case CustomMsgType.OfflineFileCancel:
                    customMsgTypeConst = CustomMessageFlag.OFFLINE_FILE_CANCEL;
                    break;
                case CustomMsgType.FileCancelMessage:
                    customMsgTypeConst = CustomMessageFlag.CANCEL_TRANSFER;
                    break;
                case CustomMsgType.WorkGroupSubjectChanged:
                    customMsgTypeConst = CustomMessageFlag.WORK_GROUP_CHANGE_SUBJECT;
                    break;
                case CustomMsgType.WorkGroupNameChanged:
                    customMsgTypeConst = CustomMessageFlag.WORK_GROUP_CHANGE_NAME;
                    break;
                case CustomMsgType.WorkGroupAddFile:
                    customMsgTypeConst = CustomMessageFlag.WORK_GROUP_ADD_FILE;
                    break;
                case CustomMsgType.InputStatus:
                    customMsgTypeConst = CustomMessageFlag.INPUT_STATUS;
                    break;
            }
            return customMsgTypeConst;
        }
        
    }
}
