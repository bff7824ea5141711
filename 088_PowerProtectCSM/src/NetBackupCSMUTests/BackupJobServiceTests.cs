/*
 * Tests BackupJobService against a Moq mock of IApiRepository. The constructor stubs each
 * repository call the service makes, then the test method collects backup jobs over a 30-day
 * window, requires a non-empty result, and checks the clients derived from those jobs.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Threading.Tasks;
using Moq;
using PowerProtectCSM.Bll;
using PowerProtectCSM.IoC.Repositories;
using PowerProtectCSM.Dto;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using System.Collections.Generic;
using Selrifen.ManagedAPI.Extensions;
using PowerProtectCSM.Common;

namespace NetBackupCSMUTests
{
    /// <summary>
    /// Summary description for BackupJobServiceTests
    /// </summary>
    [TestClass]
    public class BackupJobServiceTests
    {
        /// <summary>
        /// The capture is non-null, so CollectBackupJobs takes its branch that awaits the three
        /// repository calls one after another.
        /// </summary>
        public static Capture capture = new Capture();
        private readonly Mock<IApiRepository> _repositoryMock;
        private readonly BackupJobService _service;
        private List<JobsResponse> jobs;
        private List<CloudAccountResponse> cloudAccounts;
        private List<ProtectionPlansResponse> protectionPlans;
        private List<ChildJobsResponse> childJobs;
        private List<PoliciesResponse> policies;

        public BackupJobServiceTests()
        {
            _repositoryMock = new Mock<IApiRepository>();
            _service = new BackupJobService(_repositoryMock.Object);
            _repositoryMock
                .Setup(r => r.GetJobs(It.IsAny<DateTime?>(), It.IsAny<DateTime?>()))
                .ReturnsAsync(jobs);
            _repositoryMock
                .Setup(r => r.GetChildJobs(It.IsAny<string>()))
                .ReturnsAsync((string jobId) => childJobs.Find(x => x.ID == jobId));
            _repositoryMock
                .Setup(r => r.GetPolicies(It.IsAny<string>()))
                .ReturnsAsync(policies);
            // A literal argument in Setup matches by equality, so this stub applies only when
            // captureName is exactly "CompletedJobsCapture", the value the service passes.
            _repositoryMock
                .Setup(r => r.GetCloudAccounts(It.IsAny<bool>(), "CompletedJobsCapture"))
                .ReturnsAsync(cloudAccounts);
            _repositoryMock
                .Setup(r => r.GetProtectionPlans("CompletedJobsCapture"))
                .ReturnsAsync(protectionPlans);
        }

        [TestMethod]
        public async Task NetWorker_CommunicateJobInfo()
        {
            var serverName = "PowerProtect";
            // The window runs from midnight 30 days ago to midnight today.
            var startDate = DateTime.Today.AddDays(-30);
            var endDate = DateTime.Today;
            var backupJobs = await _service.CollectBackupJobs(capture, serverName, startDate, endDate);
            var backupJobsCount = backupJobs.Count;
            Assert.IsTrue(backupJobsCount > 0, $"PowerProtectCSM-NetBackupCSMUTests-WriteTest : No Error Events were collected.");
            var clients = _service.GetClients();
            clients.ForEach(c => c.ThrowIfIsNotValid());
            var clientN = clients.Count;
            // clientC counts the clients whose names are among the three listed. Equality with
            // clientN requires every returned client name to be one of them.
            var clientC = clients.FindAll(x => x.ClientName.In("PPC-HOSTA-526", "PPC-CE-DEV-0528-AWS", "PPC-EC2AMAZ-406EIGD")).Count;
            Assert.IsTrue(clientC.Equals(clientN), $"PowerProtectCSM-NetBackupCSMUTests-WriteTest : Clients not found");

            Assert.IsTrue(true, $"In the WriteTest test");
        }

    }
}
