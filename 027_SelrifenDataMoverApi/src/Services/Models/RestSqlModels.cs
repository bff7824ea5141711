// The request and response types the RestSql clients (085 Selrifen.RestSql.Common.Models) send and read
// are the API's models too.
global using FileListResponse = Selrifen.RestSql.Common.Models.FileListResponse;
global using PackageListResponse = Selrifen.RestSql.Common.Models.PackageListResponse;
global using RegistrationRequest = Selrifen.RestSql.Common.Models.RegistrationRequest;
global using RegistrationResponse = Selrifen.RestSql.Common.Models.RegistrationResponse;
