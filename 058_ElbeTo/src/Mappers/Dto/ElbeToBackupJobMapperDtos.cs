/*
 * Two containers carry data between the API mapper, the capture layer and the job mapper. One
 * holds users and devices keyed by their id strings. The other holds backup events and endpoint
 * backups. Each starts with empty collections and reports a combined count.
 */
using System.Collections.Generic;
using ElbeTo.Api.Dto;

namespace ElbeTo.Mappers.Dto
{
    public class ElbeToClientsDto
    {
        public IDictionary<string, UserDto> UserMap { get; set; }
        public IDictionary<string, DeviceDto> DeviceMap { get; set; }
        public ElbeToClientsDto()
        {
            UserMap = new Dictionary<string, UserDto>();
            DeviceMap = new Dictionary<string, DeviceDto>();
        }
        /// <summary>
        /// Adds the two map sizes without matching entries across them. For example, 3 users and 2
        /// devices give 5.
        /// </summary>
        public int ClientsCount
        {
            get
            {
                return (UserMap).Count
                + (DeviceMap).Count;
            }
        }
    }

    public class ElbeToJobEventsDto
    {
        public List<EventDto> Events { get; set; }
        public List<EndpointBackupDto> EndpointBackups { get; set; }
        public ElbeToJobEventsDto()
        {
            Events = new List<EventDto>();
            EndpointBackups = new List<EndpointBackupDto>();
        }
        public int JobsCount
        {
            get {
                return (Events).Count
                + (EndpointBackups).Count;
            }
        }
    }
}
