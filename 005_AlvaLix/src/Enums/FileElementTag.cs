namespace AlvaLix.Enums
{
    /// <summary>
    /// 文件传送相关的标记
    /// </summary>
    public enum FileElementTag
    {
        /// <summary>
        /// The member names are lowercase, so ToString and Enum.Parse work with lowercase text;
        /// unDefined comes last, with the value 12.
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
        unDefined = 12
    }
}
