namespace DiyAuth.Utility
{
    /// <summary>
    /// Every entity shares one partition, so the row key alone must be unique per table: one e-mail
    /// address per account and one token value per token.
    /// </summary>
    public class Defaults
    {
        /// <summary>
        /// Represents the default table name used within the AzureIdentityEntity
        /// </summary>
        public const string IdentityTableName = "diyidentity";

        /// <summary>
        /// Represents the default table name used within the AzureTokenEntity
        /// </summary>
        public const string TokenTableName = "diytoken";
        /// <summary>
        /// Represents the default partition name used within Azure
        /// We use only partition row keys as we are not expecting large amounts of information
        /// as seen in this article https://azure.microsoft.com/en-au/blog/working-with-dates-in-azure-table-storage/
        /// </summary>
        public const string PartitionName = "default";
    }
}
