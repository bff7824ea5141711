/*
 * Internal enum naming three sections: Effect, Action and Resources.
 */
namespace AwsNative
{

    internal enum ElementSectionName
    {
        Effect,

        Action,

        Resources,

    }

}
