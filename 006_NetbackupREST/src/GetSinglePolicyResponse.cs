/*
 * A wrapper that holds one SinglePolicyData and, unlike the list responses, has no Meta.
 */
namespace NetbackupREST
{
    public class GetSinglePolicyResponse
    {
        public SinglePolicyData Data { get; set; }
    }
}
