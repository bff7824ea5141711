/*
 * Two API choices tagged with StringValue text; commandcenter takes value 0 and webconsole 1 by
 * declaration order.
 */
using Selrifen.ManagedAPI;
using System;

namespace PelveVel {
    public enum ApiVersion 
    {
        [StringValue("Command Center (11.36+)")]
        commandcenter,
        [StringValue("Web Console (older)")]
        webconsole
    }
}
