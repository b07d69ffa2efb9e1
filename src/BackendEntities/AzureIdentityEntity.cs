/*
 * Defines an identity record and its Azure Table Storage entity, which uses the email address as
 * the row key, so each email maps to at most one row.
 */
using Microsoft.WindowsAzure.Storage.Table;
using System;

namespace DiyAuth.BackendEntities
{
    public interface IIdentityEntity
    {
        Guid IdentityId { get; set; }
        string EmailAddress { get; set; }
        string HashedPassword { get; set; }
        string PerUserSalt { get; set; }
    }
    public class AzureIdentityEntity : TableEntity, IIdentityEntity
    {
        public Guid IdentityId { get; set; }
        public string EmailAddress
        {
            get => RowKey;
            set => RowKey = value;
        }
        public string HashedPassword { get; set; }
        public string PerUserSalt { get; set; }

        public AzureIdentityEntity()
        {
            // Every new entity gets the single shared default partition, so the email row key
            // alone tells rows apart.
            PartitionKey = Utility.Defaults.PartitionName;
        }
    }
}
