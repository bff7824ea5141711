namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// This is the signature of our three group matching algorithms.
	/// </summary>
	/// <param name="m">The match to operate on.  Always going to be beyond the header row.</param>
	/// <param name="msg">The msg (if known).</param>
	public delegate void ParserMethod( System.Text.RegularExpressions.Match m, string msg );
}
