/*
 * Defines four value types, each pairing a string Id with a Description, for incident impact,
 * state, resolution code and urgency. As structs they are copied on assignment, and default values
 * have a null Id and Description without running the constructor.
 */
namespace Entities.TicketingSystem
{
    /// <summary>
    /// Keeping these as separate types stops an impact from being passed where a state, code or
    /// urgency is expected.
    /// </summary>
    public struct IncidentImpact
    {
        public string Id;
        public string Description;

        public IncidentImpact(string id, string description)
        {
            Id = id;
            Description = description;
        }
    }

    public struct IncidentState
    {
        public string Id;
        public string Description;

        public IncidentState(string id, string description)
        {
            Id = id;
            Description = description;
        }
    }

    public struct IncidentResolutionCode
    {
        public string Id;
        public string Description;

        public IncidentResolutionCode(string id, string description)
        {
            Id = id;
            Description = description;
        }
    }

    public struct IncidentUrgency
    {
        public string Id;
        public string Description;

        public IncidentUrgency(string id, string description)
        {
            Id = id;
            Description = description;
        }
    }
}
