/*
 * Loads the company's organisation in one blocking structure IQ, keeps it in the shared
 * Department, Position and Colleague tables, and serves lookups and searches over them.
 * RequestStructure parses the reply and hands the lists to BuildStructure. BuildStructure must add
 * departments before linking parents, and must have departments and positions in place before the
 * colleagues that point at them. The company list from the same reply is kept in comps for
 * FindByCondition. Photos are fetched per colleague by asynchronous vCard IQs, and PresentCompany
 * sends presence to the company room.
 */
namespace AlvaLix.Services.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using agsXMPP.protocol.iq.vcard;
    using AlvaLix.Entities;
    using AlvaLix.Entities.Help;
    using AlvaLix.Entities.Impl;
    using AlvaLix.Setting;
    using AlvaLix.Util;
    using AlvaLix.Xmpp.Protocol.Iq.Structure;
    using agsXMPP;
    using agsXMPP.protocol.client;
    using agsXMPP.protocol.iq.roster;
    using agsXMPP.Xml.Dom;
    using AlvaLix.Services;

    internal class StructureManagerImpl : ManagerBase, IStructureManager
    {
        /// <summary>
        /// Companies from the last structure reply, set by RequestStructure and read by
        /// FindByCondition.
        /// </summary>
        private List<SearchCompanyS> comps;
        /// <summary>
        /// OnStructureStart and OnStructureEnd are raised around the parse only when the reply type
        /// is result.
        /// </summary>
        public event ObjectHandler OnStructureStart;

        public event ObjectHandler OnStructureEnd;

        private static StructureManagerImpl instance;

        public static StructureManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StructureManagerImpl();
                }
                return instance;
            }
        }


        /// <summary>
        /// Raised at the end of BuildStructure, even after a logged exception.
        /// </summary>
        public event EventHandler OnLoadStructureCompleted;

        private StructureManagerImpl()
        { }

        private void BuildStructure(List<DepartmentS> departments, List<PositionS> positions,
                                    List<ColleagueS> colleagues)
        {
            IDepartment dep;
            // Departments whose id is already present are kept unchanged, so a repeated load adds
            // only new ones.
            if (departments != null && departments.Count > 0)
            {
                foreach (DepartmentS sdep in departments)
                {
                    if (!Department.All.ContainsKey(sdep.Id))
                    {
                        NewDepartment(sdep);
                    }
                }
                // Linking runs over all of Department.All after every department is added, so a
                // child may come before its parent in the reply. A ParentId of zero or less marks
                // a root.
                foreach (IDepartment department in Department.All.Values)
                {
                    if (department.ParentId > 0)
                    {
                        IDepartment pdepartment = Department.All[department.ParentId];
                        department.ParentDepartment = pdepartment;
                        pdepartment.Children.Add(department);
                    }
                }
            }

            if (positions != null && positions.Count > 0)
            {
                foreach (PositionS spos in positions)
                {
                    if (!Position.All.ContainsKey(spos.Id))
                    {
                        Position pos = new Position(spos);
                        Position.All.Add(pos.Id, pos);
                    }
                }
            }

            // clg is declared outside the loop so the catch text can name the colleague being
            // handled.
            IColleague clg = null;
            try
            {
                // An exception from here on ends the whole colleague pass; it is logged and the
                // completion event still fires.
                if (colleagues != null && colleagues.Count > 0)
                {
                    foreach (ColleagueS scol in colleagues)
                    {
                        if (!Colleague.All.ContainsKey(scol.Id))
                        {
                            clg = NewColleague(scol);
                            if (clg.DepartmentId > 0)
                            {
                                try
                                {
                                    // A department id missing from the table logs the colleague
                                    // and skips it with continue, so that colleague never reaches
                                    // Colleague.All.
                                    dep = Department.All[clg.DepartmentId];
                                    clg.Department = dep;
                                    dep.Colleagues.Add(clg);
                                }
                                catch (KeyNotFoundException)
                                {
                                    string str = "";
                                    if (clg != null)
                                    {
                                        str = clg.Name + " departmentId=" + clg.DepartmentId + " DepartmentName=" + clg.DepartmentName;
                                    }
                                    LogManager.AddError("给定关键字不在字典中" + "\r\n" + str);
                                    continue;
                                }

                            }

                            // Position ids are looked up in the table filled above.
                            List<PositionId> poss = scol.GetPositionIds();
                            if (poss != null && poss.Count > 0)
                            {
                                foreach (PositionId pos in poss)
                                {
                                    IPosition position = Position.All[pos.Id];
                                    clg.Positions.Add(position);
                                }
                            }
                            // A colleague is added only after its department and positions are
                            // attached.
                            Colleague.All.Add(clg.Id, clg);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.AddError(e.ToString());
            }
            if (OnLoadStructureCompleted != null)
                OnLoadStructureCompleted(this, EventArgs.Empty);
        }

        private void NewDepartment(DepartmentS department)
        {
            // The department gets a Jid whose user part is its numeric id and whose server is the
            // connection's server; for example, id 12 gives the user "12".
            Jid jid = new Jid(department.Id.ToString(), Connection.Server, null);
            Department tmpDepartment = new Department(department, jid);
            Department.All.Add(tmpDepartment.Id, tmpDepartment);
        }

        private IColleague NewColleague(ColleagueS colleagueS)
        {
            IChatter chatter = null;
            // Without a Jid the colleague has no chatter, which the null checks in search and
            // FindColleague allow for.
            if (colleagueS.Jid != null)
            {
                chatter = Chatter.GetInstance(colleagueS.Jid);
            }
            Colleague colleague =
                new Colleague(chatter);
            colleague.CopyFrom(colleagueS);
            return colleague;
        }

        public void RequestStructure()
        {
            StructureIq iq = new StructureIq(IqType.get);
            // SendIq returns the reply stanza, which is read directly below.
            IQ reply = SessionManager.Session.SendIq(iq);
            if (reply.Type == IqType.result && OnStructureStart != null)
            {
                OnStructureStart(this);
            }
            // A reply whose query is not a Structure leaves the tables and comps as they were, but
            // Colleague.AllInited is still set below.
            Xmpp.Protocol.Iq.Structure.Structure structure = reply.Query as Xmpp.Protocol.Iq.Structure.Structure;
            if (structure != null)
            {
                List<DepartmentS> departments = structure.GetDepartments();
                List<ColleagueS> collaborators = structure.GetColleagues();
                List<PositionS> positions = structure.GetPositions();
                comps = structure.GetSearchCompanys();
                BuildStructure(departments, positions, collaborators);
            }
            Colleague.AllInited = true;
            if (reply.Type == IqType.result && OnStructureEnd != null)
            {
                OnStructureEnd(this);
            }
        }

        public IColleague FindColleague(IChatter chatter)
        {
            // Matches the same chatter reference through ==, and returns null when none matches.
            return (from t in Colleague.All.Values where t.Chatter == chatter select t).FirstOrDefault();
        }

        public bool canTalk(string bare)
        {
            return true;
        }

        public bool canTalk(IChatter chatter)
        {
            return true;
        }
        public IColleague FindColleague(string bare)
        {
            // Compares bare addresses ignoring case, and skips colleagues without a chatter.
            return
                (from t in Colleague.All.Values where t.Chatter != null && string.Compare(t.Chatter.Jid.Bare, bare, true) == 0 select t)
                    .FirstOrDefault();
        }

        public IEnumerable<IDepartment> GetRootDepartments()
        {
            // Returns null, not an empty sequence, when no department is loaded. Otherwise it
            // returns a deferred query that is evaluated on enumeration against the table as it
            // stands then.
            IEnumerable<IDepartment> departments = null;
            if (Department.All.Count > 0)
            {
                departments = from t in Department.All.Values where t.ParentDepartment == null select t;
            }
            return departments;
        }

        private bool IsColleague(FriendS friend)
        {
            // A friend counts as a colleague when its server part equals the server of one's own
            // Jid; string.Equals compares ordinally and case-sensitively.
            return ((Chatter)SessionManager.Myself).Jid.Server.Equals(friend.Jid.Server);
        }

        public List<SearchResultObject> FindByCondition(string searchInfo)
        {
            List<SearchResultObject> searchresults = new List<SearchResultObject>();

            // Each colleague is listed once, under the first matching field: name, quick-search
            // code, user part, telephone, mobile. Only the name test lowercases searchInfo; the
            // other tests compare it as given against lower-cased or raw values.
            foreach (IColleague cColleague in Colleague.All.Values)
            {
                if (cColleague.Name != null && cColleague.Name.ToLower().Contains(searchInfo.ToLower()))
                {
                    SearchResultObject searchResult = new SearchResultObject(string.Empty, cColleague, false);
                    searchresults.Add(searchResult);
                }
                else if (!string.IsNullOrEmpty(cColleague.QuickSearchCode) &&
                         cColleague.QuickSearchCode.ToLower().Contains(searchInfo))
                {
                    SearchResultObject searchResult = new SearchResultObject(cColleague.QuickSearchCode, cColleague,
                                                                             false);
                    searchresults.Add(searchResult);
                }
                else if (cColleague.Chatter != null && cColleague.Chatter.Jid.User.ToLower().Contains(searchInfo))
                {
                    SearchResultObject searchResult = new SearchResultObject(cColleague.Chatter.Jid.User, cColleague,
                                                                             false);
                    searchresults.Add(searchResult);
                }
                else if (cColleague.HaveTelephone && cColleague.Telephone.Contains(searchInfo))
                {
                    SearchResultObject searchResult = new SearchResultObject(cColleague.Telephone, cColleague,
                                                                             false);
                    searchresults.Add(searchResult);
                }
                else if (cColleague.HaveMobile && cColleague.Mobile.Contains(searchInfo))
                {
                    SearchResultObject searchResult = new SearchResultObject(cColleague.Mobile, cColleague,
                                                                             false);
                    searchresults.Add(searchResult);
                }
            }

            // Companies match on full or short name, case-sensitively. Each match becomes a result
            // flagged true, labelled with its name, with a location built from the department
            // ancestry.
            foreach (SearchCompanyS searchCom in comps)
            {
                if (searchCom.name.Contains(searchInfo) || searchCom.shortName.Contains(searchInfo))
                {
                    string depName = "";
                    string branch = "";
                    foreach (IDepartment dep in Department.All.Values)
                    {
                        // A department named like the company supplies its parent and grandparent
                        // names, left empty where an ancestor is missing. With departments A > B > Company
                        // the label reads "位于:A : B". The last matching department wins.
                        if (dep.Name.Equals(searchCom.name))
                        {
                            depName = dep.ParentDepartment != null ? dep.ParentDepartment.Name : "";
                            branch = dep.ParentDepartment != null && dep.ParentDepartment.ParentDepartment != null
                                         ? dep.ParentDepartment.ParentDepartment.Name : "";
                        }
                    }
                    // A fresh SearchCompany without a chatter is filled from the company record.
                    SearchCompany colleague = new SearchCompany(null);
                    colleague.CopyFrom(searchCom);
                    colleague.DepartmentName = "位于:" + branch + " : " + depName;
                    SearchResultObject searchResult = new SearchResultObject(colleague.CompanyName, colleague, true);
                    searchresults.Add(searchResult);
                }
            }
            return searchresults;
        }

        public void RequestPhoto(IColleague colleague)
        {
            // The colleague id is sent in the vCard Title of a request to the server, and the
            // colleague rides along as callback data.
            VcardIqX iqp = new VcardIqX(IqType.get, Connection.Server);
            iqp.Vcard.Title = colleague.Id.ToString();

            SessionManager.XmppConnection.IqGrabber.SendIq(iqp, RequestPhotoResult, colleague);
        }

        private void RequestPhotoResult(object sender, IQ iq, object data)
        {
            // VcardRequested is set on any result that carries a vCard, photo or not. Only a photo
            // replaces PhotoBinval and triggers ResetItem so that listeners see it. Error replies
            // change nothing.
            if (iq.Type == IqType.result)
            {
                Vcard vcard = iq.Vcard;
                if (vcard != null)
                {
                    IColleague colleague = data as IColleague;
                    colleague.VcardRequested = true;
                    string title = vcard.Title;
                    Photo photo = vcard.Photo;
                    if (photo != null)
                    {
                        colleague.PhotoBinval = vcard.Photo.Image;
                        Colleague.All.ResetItem(colleague.Id, colleague);
                    }
                }
            }
        }


        /// <summary>
        /// 上线报告公司在线状态
        /// </summary>
        /// <param name="showType"></param>
        /// <param name="status"></param>
        public void PresentCompany(ShowType showType, string status)
        {
            Presence pres = new Presence();
            // Addressed to the company room on the work-group service, with one's own user name as
            // the resource. The show and status given are sent unchanged.
            Jid jid = new Jid(DefaultSetting.COMPANY_ROOM_NAME, SessionManager.WorkGroupService, ((Chatter)SessionManager.Myself).Jid.User);
            pres.To = jid;
            pres.Show = showType;
            pres.Status = status;
            Connection.Send(pres);
        }
    }
}
