/*
 * Implements IDxm as a thin layer over the IStorageService passed to the constructor, forwarding
 * each project, user, message, approval and configuration call to the matching storage method and
 * returning its result unchanged. Only the two save methods alter data on the way through: each
 * stamps the message with its arrival time in UTC before storing it. The merge control mode is the
 * one piece of state held here rather than in storage.
 */
using System;
using System.Collections.Generic;
using Norritix.Mobile.Model;
using Norritix.Mobile.Model.Entities;
using Norritix.Mobile.Model.Interfaces;

namespace Norritix.Mobile.Dll.Dxm
{
    public class DllDxm : IDxm
    {
        /// <summary>
        /// Assigned once in the constructor and never null-checked, so a null service only fails,
        /// with a NullReferenceException, on the first forwarded call.
        /// </summary>
        private readonly IStorageService _storageService;
        /// <summary>
        /// Kept in memory per instance and never written to storage, so a new instance starts again
        /// at "auto".
        /// </summary>
        private string _mergeControlMode = "auto";

        public DllDxm(IStorageService storageService)
        {
            _storageService = storageService;
        }

        public void ProjectLogin(Guid projectGuid , string userName, string password)
        {
            _storageService.ProjectLogin(projectGuid, userName, password);
        }

        public void ProjectLogout(Guid projectGuid, string userName)
        {
            _storageService.ProjectLogout(projectGuid, userName);
        }

        public long GetProjectMasterMessageCount(Guid projectGuid)
        {
            return _storageService.GetProjectMasterMessageCount(projectGuid);
        }

        public long GetProjectClientMessageCount(Guid projectGuid)
        {
            return _storageService.GetProjectClientMessageCount(projectGuid);
        }

        public IList<NorritixProject> GetAllProjects()
        {
            return _storageService.GetAllProjects();
        }

        public IList<NorritixProjectUser> GetAllProjectUsers(Guid projectGuid)
        {
            return _storageService.GetAllProjectUsers(projectGuid);
        }

        public NorritixProject GetProject(Guid projectGuid)
        {
            return _storageService.GetProject(projectGuid);
        }

        public IList<NorritixProject> GetUserProjects(string userName)
        {
            return _storageService.GetUserProjects(userName);
        }

        // client messages
        public long SaveClientMessage(Guid projectGuid, ClientMessage msg)
        {
            // Overwrites any arrival time the caller set; ToBinary packs the ticks and the
            // DateTimeKind into one long, which DateTime.FromBinary turns back into a UTC
            // DateTime. A null msg throws here, before storage is reached.
            msg.DxmArrivalTimeUtc = DateTime.UtcNow.ToBinary();
            return _storageService.SaveClientMessage(projectGuid, msg);
        }

        // Master messages
        public long SaveMasterMessage(Guid projectGuid, MasterMessage msg)
        {
            // Same stamping as for client messages, so both message kinds carry arrival times in
            // the same encoding.
            msg.DxmArrivalTimeUtc = DateTime.UtcNow.ToBinary();
            return _storageService.SaveMasterMessage(projectGuid, msg);
        }

        public void DeleteClientMessage(Guid projectGuid, long msgId)
        {
            _storageService.DeleteClientMessage(projectGuid, msgId);
        }

        public void DeleteMasterMessage(Guid projectGuid, long msgId)
        {
            _storageService.DeleteMasterMessage(projectGuid, msgId);
        }

        public bool TestMasterMessage(string payload)
        {
            return true;
        }

        public ClientMessage GetClientMessage(Guid projectGuid, long id)
        {
            return _storageService.GetClientMessage(projectGuid, id);
        }

        public ClientMessage GetNextClientMessage(Guid projectGuid, long id)
        {
            // The third argument is fixed at true, so callers of this method cannot pass any other
            // value to storage.
            return _storageService.GetNextClientMessage(projectGuid, id, true);
        }

        public IList<ClientMessage> GetCommandMessages(Guid projectGuid, long id)
        {
            return _storageService.GetCommandMessages(projectGuid, id);
        }

        public MasterMessage GetMasterMessage(Guid projectGuid, long id)
        {
            return _storageService.GetMasterMessage(projectGuid, id);
        }

        public MasterMessage GetNextMasterMessage(Guid projectGuid, long id)
        {
            // Passes the same fixed true flag as the client-message variant.
            return _storageService.GetNextMasterMessage(projectGuid, id, true);
        }

        public void SetMasterMessageApproval(Guid projectGuid, long id, bool approved, string projectManagerName)
        {
            _storageService.SetMasterMessageApproval(projectGuid, id, approved, projectManagerName);
        }

        public void PostNorritixProject(NorritixProject project)
        {
            _storageService.AddNorritixProject(project);
        }

        public void DeleteNorritixProject(Guid projectGuid)
        {
            _storageService.DeleteNorritixProject(projectGuid);
        }

        public void PostUserAccount(UserAccount account)
        {
            _storageService.AddUserAccount(account);
        }

        public void AddProjectUserAccount(Guid projectGuid, NorritixProjectUser projectUser)
        {
            _storageService.AddProjectUserAccount(projectGuid, projectUser);
        }

        public void DeleteUserAccount(string userName)
        {
            _storageService.DeleteUserAccount(userName);
        }

        public UserAccount GetUserAccount(string userName)
        {
            return _storageService.GetUserAccount(userName);
        }

        //merge control configuration
        public void SetMergeControMode(string mergeControlMode)
        {
            // Accepts any string, null included, with no check against known modes; the value is
            // only read back by GetMergeControMode.
            _mergeControlMode = mergeControlMode;
        }

        public string GetMergeControMode()
        {
            return _mergeControlMode;
        }


        //merge control related sync api
        public string ChangeMessageState(Guid projectGuid, ClientMessage clientMessage)
        {
            // The returned string comes from storage as is; this layer neither parses nor checks
            // it.
            return _storageService.ChangeMessageState(projectGuid, clientMessage); 
        }

        public string ListMessagesInState(Guid projectGuid, long fromTime, long toTime, int state)
        {
            // The time bounds and state go to storage unchecked, so a fromTime later than toTime
            // is not rejected here.
            return _storageService.ListMessagesInState(projectGuid, fromTime, toTime, state);
        }

        public string GetAdminConfigurations(string id)
        {
            return _storageService.GetAdminConfigurations(id);
        }
        /// <summary>
        /// The id and value are stored through storage without any check, and its string result is
        /// returned unchanged.
        /// </summary>
        public string SetAdminConfigurations( string id , string value)
        {
            return _storageService.SetAdminConfigurations(id, value);
        }
    }
}
