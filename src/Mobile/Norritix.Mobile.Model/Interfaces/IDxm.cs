/*
 * Declares the operations callers use for projects, users, client and master messages, approval,
 * merge control mode and admin configuration. Most members match IStorageService by name and
 * signature. The differences are Post names for creating projects and accounts, next-message
 * lookups without a forward flag, and TestMasterMessage and the merge control mode, which have no
 * storage counterpart.
 */
using System;
using System.Collections.Generic;
using Norritix.Mobile.Model.Entities;

namespace Norritix.Mobile.Model.Interfaces
{
    public interface IDxm
    {
        void ProjectLogin(Guid projectGuid, string userName, string password);
        void ProjectLogout(Guid projectGuid, string userName);
        long GetProjectMasterMessageCount(Guid projectGuid);
        long GetProjectClientMessageCount(Guid projectGuid);
        IList<NorritixProject> GetAllProjects();
        IList<NorritixProjectUser> GetAllProjectUsers(Guid projectGuid);
        NorritixProject GetProject(Guid projectGuid);
        IList<NorritixProject> GetUserProjects(string userName);

        // client messages
        long SaveClientMessage(Guid projectGuid, ClientMessage msg);

        // Master messages
        long SaveMasterMessage(Guid projectGuid, MasterMessage msg);
        void DeleteClientMessage(Guid projectGuid, long msgId);
        void DeleteMasterMessage(Guid projectGuid, long msgId);
        /// <summary>
        /// Takes only a payload and no project Guid.
        /// </summary>
        bool TestMasterMessage(string payload);
        ClientMessage GetClientMessage(Guid projectGuid, long id);
        /// <summary>
        /// Has no direction flag. The tests expect it to call storage's overload with forward set
        /// to true.
        /// </summary>
        ClientMessage GetNextClientMessage(Guid projectGuid, long id);
        IList<ClientMessage> GetCommandMessages(Guid projectGuid, long id);
        MasterMessage GetMasterMessage(Guid projectGuid, long id);
        MasterMessage GetNextMasterMessage(Guid projectGuid, long id);
        void SetMasterMessageApproval(Guid projectGuid, long id, bool approved, string projectManagerName);
        /// <summary>
        /// Uses Post rather than Add, but the tests expect it to reach
        /// IStorageService.AddNorritixProject.
        /// </summary>
        void PostNorritixProject(NorritixProject project);
        void DeleteNorritixProject(Guid projectGuid);
        void PostUserAccount(UserAccount account);
        void AddProjectUserAccount(Guid projectGuid, NorritixProjectUser projectUser);
        void DeleteUserAccount(string userName);
        UserAccount GetUserAccount(string userName);

        //merge control configuration
        void SetMergeControMode(string mergeControlMode);
        /// <summary>
        /// The mode is a plain string, and the tests expect auto until it is set.
        /// </summary>
        string GetMergeControMode();

        //merge control related sync api
        string ChangeMessageState(Guid projectGuid, ClientMessage clientMessage);
        string ListMessagesInState(Guid projectGuid, long fromTime, long toTime, int state);
        string GetAdminConfigurations(string id);
        string SetAdminConfigurations(string id, string value);
    }
}
