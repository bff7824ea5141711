namespace AppServer.DataContracts.SystemUtilities
{
}
