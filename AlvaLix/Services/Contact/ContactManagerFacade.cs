/*
 * Gives static access to six contact and company managers, each typed as its interface. Each
 * getter returns SingletonProvider's Instance for the matching implementation class, so callers
 * never construct the managers themselves.
 */
using AlvaLix.Services.Contact.Impl;
using AlvaLix.Util;

namespace AlvaLix.Services.Contact
{
    public static class ContactManagerFacade
    {
         /// <summary>
         /// Private contacts and their groups are served by separate managers, as are public
         /// contacts and their groups.
         /// </summary>
         public static IPrivateContactManager PrivateContactManager
         {
             get
             {
                 // Callers only see the interface members, not the implementation class.
                 return SingletonProvider<PrivateContactManagerImpl>.Instance;
             }
         }

         public static IPrivateContactGroupManager PrivateContactGroupManager
         {
             get
             {
                 return SingletonProvider<PrivateContactGroupManagerImpl>.Instance;
             }
         }

         public static IPublicContactManager PublicContactManager
         {
             get
             {
                 return SingletonProvider<PublicContactManagerImpl>.Instance;
             }
         }

         public static IPublicContactGroupManager PublicContactGroupManager
         {
             get
             {
                 return SingletonProvider<PublicContactGroupManagerImpl>.Instance;
             }
         }

         /// <summary>
         /// Companies follow the same pattern, with one manager for companies and one for company
         /// groups.
         /// </summary>
         public static ICompanyManager  CompanyManager
         {
             get
             {
                 return SingletonProvider<CompanyManagerImpl>.Instance;
             }
         }

         public static ICompanyGroupManager CompanyGroupManager
         {
             get
             {
                 return SingletonProvider<CompanyGroupManagerImpl>.Instance;
             }
         }
    }
}
