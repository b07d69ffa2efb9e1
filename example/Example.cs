/*
 * Creates the identity and token tables in local development storage if they are absent, inserts
 * an account built from the three command-line arguments and a token linked to its IdentityId,
 * then reads both back by key and prints their fields.
 */
#:project ../src/Security.csproj
using DiyAuth.BackendEntities;
using DiyAuth.Utility;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;

var client = CloudStorageAccount.DevelopmentStorageAccount.CreateCloudTableClient();
var identities = client.GetTableReference(Defaults.IdentityTableName);
var tokens = client.GetTableReference(Defaults.TokenTableName);
await identities.CreateIfNotExistsAsync();
await tokens.CreateIfNotExistsAsync();

// Needs at least three arguments. The email doubles as the lookup key, so running twice with the
// same email makes the insert fail.
var account = new AzureIdentityEntity { EmailAddress = args[0], HashedPassword = args[1], PerUserSalt = args[2], IdentityId = Guid.NewGuid() };
await identities.ExecuteAsync(TableOperation.Insert(account));
var token = new AzureTokenEntity { Token = Guid.NewGuid().ToString(), IdentityId = account.IdentityId };
await tokens.ExecuteAsync(TableOperation.Insert(token));

// Both lookups use the shared partition name, with the email or the token string as row key.
var identity = (IIdentityEntity)(await identities.ExecuteAsync(TableOperation.Retrieve<AzureIdentityEntity>(Defaults.PartitionName, args[0]))).Result;
var found = (ITokenEntity)(await tokens.ExecuteAsync(TableOperation.Retrieve<AzureTokenEntity>(Defaults.PartitionName, token.Token))).Result;
Console.WriteLine($"Account {identity.EmailAddress}: IdentityId {identity.IdentityId}, HashedPassword {identity.HashedPassword}, PerUserSalt {identity.PerUserSalt}");
Console.WriteLine($"Token {found.Token}: IdentityId {found.IdentityId}");
