/*
 * User lookup result: record id, display names, lock state, a non-nullable HasError flag and Error
 * text.
 */
namespace Selrifen.Ticketing.Cherwell.Api.ResponseModels
{
    public class UserRsp
    {
        public string RecordId { get; set; }
        public string ShortDisplayName { get; set; }
        public string DisplayName { get; set; }
        public bool AccountLocked { get; set; }
        public bool HasError { get; set; }
        public string Error { get; set; }
    }
}
