/*
 * Describes one queued request: id, status, queue time, requestor, command type and its short
 * description, plus the server and host node it concerns, with display labels on the listed
 * columns.
 */
using Common;
using Common.Enums;
using System;

namespace Entities
{
    public class Request
    {
        [FieldName("request_id")]
        public int Id { get; set; }

        [FieldName("statuscode"), FieldForDisplay("Status")]
        public EStatusCode StatusCode { get; set; }

        [FieldName("queueddatetime"), FieldForDisplay("Request Date")]
        public DateTime? QueuedDateTime { get; set; }

        [FieldName("requestorname"), FieldForDisplay("Requestor")]
        public string RequestorName { get; set; }

        [FieldName("commandtype"), FieldForDisplay("Command Type")]
        public string CommandType { get; set; }

        [FieldName("description_short"), FieldForDisplay("Operation Type")]
        public string CommandDescription { get; set; }

        [FieldName("server_id")]
        public int ServerId { get; set; }

        /// <summary>
        /// HostNodeId is a non-nullable int here, unlike the nullable host node id on
        /// DatabaseOperation.
        /// </summary>
        [FieldName("hostnode_id")]
        public int HostNodeId { get; set; }
    }
}
