namespace AlvaLix.Entities.Help
{
    public enum ContactType
    {
        /// <summary>
        /// Zero means undefined, so an unset ContactType field reads as UnDefined.
        /// </summary>
        UnDefined = 0,  //未定义
        Colleague= 1,        //同事
        Friend = 2,   //好友
        PrivateContact = 3, //私有联系人
        PublicContact = 4, //公共
        All = 5,    //全部
        Chater = 6,  //会话列表
        Company = 7,// 公司
        Department = 8,// 部门
        WorkGroup=9,//工作组
        ServerExtension=10,
        ColleagueAndPublicAndAddress=11,
    }
}
