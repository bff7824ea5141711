/*
 * Maps each supported qualifier type to the query criteria code of the same kind, such as client
 * to Clients and zone to Zones, and throws for any other qualifier.
 */
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using System;

namespace AlvaNix.BrData
{
    public class BrQualifierTypeData
    {
        public static TBrQueryCriteriaCode ConvertToCriteriaCode(TQualifierType qualifier)
        {
            TBrQueryCriteriaCode result;
            switch (qualifier)
            {
                case TQualifierType.client:
                    result = TBrQueryCriteriaCode.Clients;
                    break;
                case TQualifierType.medialibrary:
                    result = TBrQueryCriteriaCode.Libraries;
                    break;
                case TQualifierType.mediaserver:
                    result = TBrQueryCriteriaCode.MediaServers;
                    break;
                case TQualifierType.owner:
                    result = TBrQueryCriteriaCode.Owners;
                    break;
                case TQualifierType.server:
                    result = TBrQueryCriteriaCode.Servers;
                    break;
                case TQualifierType.zone:
                    result = TBrQueryCriteriaCode.Zones;
                    break;
                // Unlisted qualifiers throw rather than fall through to a default code, so a
                // caller must handle the exception or pass only the six mapped types.
                default:
                    throw new Exception("BrQualifierTypeData.ConvertToCriteriaCode: qualifier not supported");
            }

            return result;
        }
    }

}
