namespace Entities.MachineLearning {
using Common;

    /// <summary>REPRESENT A BACKUP SERVER.</summary>
    public class CompactClientEntity
    {
        /// <summary>ID OF SERVER.</summary>
        [FieldName("server_id")]
        public int ServerId { get; set; }

        /// <summary>ID OF THIS CLIENT.</summary>
        [FieldName("client_id")]
        public int ClientId { get; set; }
    }
}
