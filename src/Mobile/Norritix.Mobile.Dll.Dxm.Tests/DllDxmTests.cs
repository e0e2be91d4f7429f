/*
 * Tests that DllDxm hands IDxm calls on to the IStorageService it is given: commands must reach
 * storage in the same order with the same arguments, and queries must return storage's answers
 * unchanged. Merge control mode and TestMasterMessage have no storage counterpart, so they are
 * checked on DllDxm alone. Saving a message must also stamp its arrival time.
 */
using System;
using NSubstitute;
using Norritix.Mobile.Model.Entities;
using Norritix.Mobile.Model.Interfaces;
using Xunit;

namespace Norritix.Mobile.Dll.Dxm.Tests
{
    public class DllDxmTests
    {
        /// <summary>
        /// xUnit creates a new test class instance for each test, so every test starts with a fresh
        /// substitute, with no recorded calls or configured returns, and a new project Guid.
        /// </summary>
        private readonly IStorageService _storage = Substitute.For<IStorageService>();
        private readonly Guid _guid = Guid.NewGuid();
        private readonly IDxm _dxm;

        public DllDxmTests()
        {
            _dxm = new DllDxm(_storage);
        }

        [Fact]
        public void CommandsGoToStorage()
        {
            _dxm.ProjectLogin(_guid, "ann", "pw");
            _dxm.ProjectLogout(_guid, "ann");
            _dxm.SetMasterMessageApproval(_guid, 1, true, "boss");
            _dxm.DeleteClientMessage(_guid, 2);
            _dxm.DeleteMasterMessage(_guid, 3);
            // A null entity is enough here, because the test only checks that the argument is
            // passed on as is.
            _dxm.PostNorritixProject(null);
            _dxm.DeleteNorritixProject(_guid);
            _dxm.PostUserAccount(null);
            _dxm.AddProjectUserAccount(_guid, null);
            _dxm.DeleteUserAccount("ann");
            // InOrder fails if any call is missing, carries other arguments or comes out of order.
            // PostNorritixProject and PostUserAccount must arrive as AddNorritixProject and
            // AddUserAccount.
            Received.InOrder(() =>
            {
                _storage.ProjectLogin(_guid, "ann", "pw");
                _storage.ProjectLogout(_guid, "ann");
                _storage.SetMasterMessageApproval(_guid, 1, true, "boss");
                _storage.DeleteClientMessage(_guid, 2);
                _storage.DeleteMasterMessage(_guid, 3);
                _storage.AddNorritixProject(null);
                _storage.DeleteNorritixProject(_guid);
                _storage.AddUserAccount(null);
                _storage.AddProjectUserAccount(_guid, null);
                _storage.DeleteUserAccount("ann");
            });
        }

        [Fact]
        public void AnswersComeFromStorage()
        {
            _storage.GetProjectMasterMessageCount(_guid).Returns(2);
            _storage.GetProjectClientMessageCount(_guid).Returns(3);
            Assert.Equal(2, _dxm.GetProjectMasterMessageCount(_guid));
            Assert.Equal(3, _dxm.GetProjectClientMessageCount(_guid));
            // Each Assert.Same first calls the substitute with the same arguments the wrapper will
            // use, so the check holds when the wrapper returns storage's result as is.
            Assert.Same(_storage.GetAllProjects(), _dxm.GetAllProjects());
            Assert.Same(_storage.GetAllProjectUsers(_guid), _dxm.GetAllProjectUsers(_guid));
            Assert.Same(_storage.GetProject(_guid), _dxm.GetProject(_guid));
            Assert.Same(_storage.GetUserProjects("ann"), _dxm.GetUserProjects("ann"));
            Assert.Same(_storage.GetUserAccount("ann"), _dxm.GetUserAccount("ann"));
            _storage.ChangeMessageState(_guid, null).Returns("changed");
            _storage.ListMessagesInState(_guid, 1, 2, 3).Returns("listed");
            _storage.GetAdminConfigurations("k").Returns("got");
            _storage.SetAdminConfigurations("k", "v").Returns("set");
            Assert.Equal("changed", _dxm.ChangeMessageState(_guid, null));
            Assert.Equal("listed", _dxm.ListMessagesInState(_guid, 1, 2, 3));
            Assert.Equal("got", _dxm.GetAdminConfigurations("k"));
            Assert.Equal("set", _dxm.SetAdminConfigurations("k", "v"));
            // IStorageService has no TestMasterMessage, so this true comes from DllDxm itself.
            Assert.True(_dxm.TestMasterMessage("payload"));
        }

        [Fact]
        public void MergeControlModeIsAutoUntilSet()
        {
            // The mode is not part of IStorageService, so DllDxm must hold it, starting as auto.
            Assert.Equal("auto", _dxm.GetMergeControMode());
            _dxm.SetMergeControMode("manual");
            Assert.Equal("manual", _dxm.GetMergeControMode());
        }

        [Fact]
        public void MessagesAreStampedOnSaveAndReadFromStorage()
        {
            var client = new ClientMessage();
            var master = new MasterMessage();
            _storage.SaveClientMessage(_guid, client).Returns(5);
            _storage.SaveMasterMessage(_guid, master).Returns(6);
            // Taken before the saves, so each stamp must fall between this moment and the time
            // read after the saves.
            var before = DateTime.UtcNow;
            Assert.Equal(5, _dxm.SaveClientMessage(_guid, client));
            Assert.Equal(6, _dxm.SaveMasterMessage(_guid, master));
            // The stamp is a DateTime.ToBinary value, so FromBinary decodes it for the range
            // check.
            Assert.InRange(DateTime.FromBinary(client.DxmArrivalTimeUtc), before, DateTime.UtcNow);
            Assert.InRange(DateTime.FromBinary(master.DxmArrivalTimeUtc), before, DateTime.UtcNow);
            _storage.GetClientMessage(_guid, 5).Returns(client);
            // The wrapper's GetNextClientMessage(_guid, 4) must reach storage with forward set to
            // true. With false the substitute returns null and the Same check below fails.
            _storage.GetNextClientMessage(_guid, 4, true).Returns(client);
            _storage.GetMasterMessage(_guid, 6).Returns(master);
            _storage.GetNextMasterMessage(_guid, 5, true).Returns(master);
            Assert.Same(client, _dxm.GetClientMessage(_guid, 5));
            Assert.Same(client, _dxm.GetNextClientMessage(_guid, 4));
            Assert.Same(_storage.GetCommandMessages(_guid, 5), _dxm.GetCommandMessages(_guid, 5));
            Assert.Same(master, _dxm.GetMasterMessage(_guid, 6));
            Assert.Same(master, _dxm.GetNextMasterMessage(_guid, 5));
        }
    }
}
