/*
 * Defines a token record and its Azure Table Storage entity, which uses the token string as the
 * row key in the default partition and maps each token to an identity id.
 */
using Microsoft.WindowsAzure.Storage.Table;
using System;

namespace DiyAuth.BackendEntities
{
    public interface ITokenEntity
    {
        string Token { get; set; }
        Guid IdentityId { get; set; }
    }
    public class AzureTokenEntity :
        TableEntity, ITokenEntity
    {
        public string Token
        {
            get => RowKey;
            set => RowKey = value;
        }
        public Guid IdentityId { get; set; }

        public AzureTokenEntity()
        {
            PartitionKey = Utility.Defaults.PartitionName;
        }
    }
}
