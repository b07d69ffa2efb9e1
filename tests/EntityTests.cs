/*
 * Integration tests against the local storage emulator check that identity entities are keyed by
 * email address and token entities by token value under Defaults.PartitionName.
 */
using DiyAuth.BackendEntities;
using DiyAuth.Utility;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using System;
using System.Threading.Tasks;
using Xunit;

namespace DiyAuth.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// Creates the table when absent, so the tests also run on a fresh emulator. Data persists
        /// between runs, so each test builds keys from new GUIDs.
        /// </summary>
        private static async Task<CloudTable> Table(string name)
        {
            var table = CloudStorageAccount.DevelopmentStorageAccount.CreateCloudTableClient().GetTableReference(name);
            await table.CreateIfNotExistsAsync();
            return table;
        }

        [Fact]
        public async Task AccountIsFoundByEmailAndItsEmailIsUnique()
        {
            var table = await Table(Defaults.IdentityTableName);
            // A random email keeps reruns from colliding with accounts left by earlier runs.
            var account = new AzureIdentityEntity { EmailAddress = $"{Guid.NewGuid()}@example.com", IdentityId = Guid.NewGuid(), HashedPassword = "h", PerUserSalt = "s" };
            await table.ExecuteAsync(TableOperation.Insert(account));

            var found = (AzureIdentityEntity)(await table.ExecuteAsync(TableOperation.Retrieve<AzureIdentityEntity>(Defaults.PartitionName, account.EmailAddress))).Result;
            Assert.Equal((account.IdentityId, "h", "s"), (found.IdentityId, found.HashedPassword, found.PerUserSalt));

            // Only the email is set here, yet the insert is rejected with 409 Conflict, so the
            // email alone decides the key.
            var error = await Assert.ThrowsAsync<StorageException>(() => table.ExecuteAsync(TableOperation.Insert(new AzureIdentityEntity { EmailAddress = account.EmailAddress })));
            Assert.Equal(409, error.RequestInformation.HttpStatusCode);
        }

        [Fact]
        public async Task TokenIsFoundByValueAndUnknownTokenFindsNothing()
        {
            var table = await Table(Defaults.TokenTableName);
            var token = new AzureTokenEntity { Token = Guid.NewGuid().ToString(), IdentityId = Guid.NewGuid() };
            await table.ExecuteAsync(TableOperation.Insert(token));

            var found = await table.ExecuteAsync(TableOperation.Retrieve<AzureTokenEntity>(Defaults.PartitionName, token.Token));
            Assert.Equal(token.IdentityId, ((AzureTokenEntity)found.Result).IdentityId);

            // This GUID was never inserted, and a missing row gives a null Result rather than an
            // exception.
            var missing = await table.ExecuteAsync(TableOperation.Retrieve<AzureTokenEntity>(Defaults.PartitionName, Guid.NewGuid().ToString()));
            Assert.Null(missing.Result);
        }
    }
}
