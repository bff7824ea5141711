/*
 * Pairs a server id with a policy name, using two public fields rather than properties.
 */
namespace Entities
{
    public class serverPolicyPair
    {
        public int serverID;
        public string policyName;
    }
}
