/*
 * Plan types numbered 1 to 4 with StringValue text; the default value 0 matches no member.
 */
using Selrifen.ManagedAPI;

namespace PelveVel.RestApi.Common{
  public enum PelveVelBackupPlanType {
    [StringValue( "Laptop Plan" )]
    LaptopPlan = 1,
    [StringValue( "Server Plan" )]
    ServerPlan = 2,
    [StringValue( "Exchange Mailbox Plan" )]
    ExchangeMailBoxPlan = 3,
    [StringValue( "Base Plan" )]
    BasePlan = 4
  }
}
