/*
 * Value type pairing a string id with a description; it is copied on assignment, and default
 * leaves both fields null.
 */
using System;

namespace Entities.TicketingSystem
{
    public struct IncidentState
    {
        public String Id;
        public String Description;

        public IncidentState(string id, string description)
        {
            Id = id;
            Description = description;
        }
    }
}
