using System;

namespace Selrifen.Ticketing.Cherwell.Api.ResponseModels
{
    /// <summary>
    /// Reply to a save. The ids identify the record that was created or updated, and errors are
    /// checked through LogResponseError.
    /// </summary>
    public class SaveBusinessObjectRsp : BusinessObjectRsp
    {

        /// <summary>
        /// This will be the human readable number eg: 12345
        /// </summary>
        public string BusObPublicId { get; set; }
        /// <summary>
        /// This will be the unique Guid File Id
        /// </summary>
        public string BusObRecId { get; set; }
  }
}
