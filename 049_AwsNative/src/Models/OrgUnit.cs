/*
 * Tree node holding a unit's name and ID, its child units and its accounts; both lists start out
 * empty.
 */
using System.Collections.Generic;

namespace AwsNative.Models;
public class OrgUnit
{
    public string Name { get; set; }
    public string Id { get; set; }
    public List<OrgUnit> SubUnits { get; set; } = new List<OrgUnit>();
    public List<Account> Accounts { get; set; } = new List<Account>();
}
