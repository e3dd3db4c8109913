// Written from its caller in RenviLix (CAdminFacadeImpl), which reaches UserDataAdapter through it.
using System.Collections.Generic;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Controller
{
    /// <summary>A user's name, a group's members and the signal relations, as the admin web views page them.</summary>
    public interface IUserController
    {
        string GetUserName(int userId);

        ICollection<GroupMemberWebInfo> GetGroupMemberWebView(int groupId, out int count, int? page, int? pageSize);

        ICollection<SignalRelationWebInfo> GetSignalRelationsView(int? userId, int? groupId, string filter, out int count, int? page, int? pageSize);
    }
}
