namespace Entities.QueryTypes
{
}
