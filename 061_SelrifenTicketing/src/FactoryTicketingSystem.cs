/*
 * Picks the ticketing-system implementation for one connection. Create looks up the connection's
 * integration type record by its id, switches on that record's name and returns a new, uncached
 * implementation of the matching system with the caller's type parameter. A name with no match is
 * logged as an error and then thrown.
 */
using Selrifen.Ticketing.Cherwell;
using CC = Selrifen.Ticketing.ConnectWise;
using SN = Selrifen.Ticketing.ServiceNow;
using MF = Selrifen.Ticketing.MicroFocus;
using EI = Selrifen.Ticketing.JiraOnPrem;
using BR = Selrifen.Ticketing.Remedy;
using CI = Selrifen.Ticketing.CustomIntegration;
using Entities;
using DAL.TicketingAPIDAL;

namespace Selrifen.Ticketing
{
    public static class FactoryTicketingSystem<T>
    {
        public static Common.ITicketingSystem<T> Create(TicketingInstanceApiConnection instanceApi)
        {
            // One data-layer lookup per call. If it returns null, reading Typeintegration_name
            // throws NullReferenceException before any case is tried.
            TypeIntegrationTicketingSystem typeIntegration = TypeIntegrationTicketingSystemDal.Instance.GetTypeIntegrationTicketingSystemById(instanceApi.TypeIntegration);

            // Matching is exact and case-sensitive. The stored name must be spelled as in the case
            // labels, including the mixed-case "JiraOnPrem".
            switch (typeIntegration.Typeintegration_name)
            {
                case "SERVICENOW":
                    return new SN.ServiceNowTicketingSystem<T>();

                case "MICROFOCUS":
                    return new MF.MicroFocusTicketingSystem<T>();

                case "JiraOnPrem":
                    return new EI.JiraOnPremTicketingSystem<T>();

                case "CONNECTWISE":
                    return new CC.ConnectWiseTicketingSystem<T>();

                case "BMCREMEDY":
                    return new BR.RemedyTicketingSystem<T>();

                case "CHERWELL":
                    return new CherwellTicketingSystem<T>();

                case "CUSTOMINTEGRATION":
                    return new CI.CustomIntegrationTicketingSystem<T>();
                // Any other name, including an empty one, reaches here. The message is logged
                // before the throw, so the caller sees the exception and the log has a record of
                // it.
                default:
                    string s = "Ticketing System has not been implemented";
                    global::Common.Log.Error(string.Format("FactoryTicketingSystem - Create: {0}", s));
                    throw new System.Exception(s);
            }
        }
    }
}
