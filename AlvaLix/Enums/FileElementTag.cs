namespace AlvaLix.Enums
{
    /// <summary>
    /// 文件传送相关的标记
    /// </summary>
    public enum FileElementTag
    {
        /// <summary>
        /// Written by name into the tag attribute and read back with a case-sensitive parse, so
        /// refusefile and RefuseFile stay apart; every member has its own value.
        /// </summary>
        sendfile = 0,
        acceptfile = 1,
        acceptfilecompleted = 2,
        cancel = 3,
        refusefile = 4,
        canceluploading = 5,
        nextaccept = 6,
        chat = 7,
        acceptchat = 8,
        getall = 9,
        remove = 10,
        rename = 11,
        unDefined = 12,
        None = 13,
        data = 14,
        TransferFile = 15,
        GetChatImage = 16,
        CancelUpload = 17,
        CancelTransFile = 18,
        RefuseFile = 19,
        GetReceiveResult = 20,
        Field = 21,
        Group = 22,
        ImFileExt = 23
    }
}
