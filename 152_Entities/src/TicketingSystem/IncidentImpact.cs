/*
 * Value type pairing a string id with a description; it is copied on assignment, and default
 * leaves both fields null.
 */
using System;

namespace Entities.TicketingSystem
{
    public struct IncidentImpact
    {
        public String Id;
        public String Description;

        public IncidentImpact(string id, string description)
        {
            Id = id;
            Description = description;
        }
    }
}
