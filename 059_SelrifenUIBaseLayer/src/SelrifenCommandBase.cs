using System.Xml;

namespace Selrifen.UI.BaseLayer
{
	/// <summary>Abstract class specifiying Command behavior and interface</summary>
	/// <remarks>
	/// <para>
	/// This class is used to implement the Command pattern, as described in
	/// the GOF Design Pattern handbook.
	/// </para>
	/// <para>Commands are invoked via the Execute method.</para>
	/// </remarks>
	public abstract class SelrifenCommandBase 
	{
		#region Abstract Methods
		/// <summary>Do the work specified by the command.</summary>
		/// <returns>True if succeeded, False if failed</returns>
		/// <remarks>This function is actually invoked by the Execute method</remarks>
		protected abstract bool OnExecuteImpl();
		#endregion

		/// <summary>Execute is called to perform the Command action.</summary>
		/// <returns>True if succeeded, False if failed.</returns>
		public bool Execute()
		{
			bool blnResult = false;
			// OnExecuteImpl runs only when IsValid is true; otherwise Execute returns false
			// without doing any work. Since the base IsValid is always false, a derived command
			// must override IsValid or it can never execute.
			if (IsValid) blnResult = OnExecuteImpl();
			return blnResult;
		}

        /// <summary>
        /// Set the Params for the Command.
        /// </summary>
        /// <value>set only</value>
        /// <remarks>
        /// Invokes the virtual method ParseParams.
        /// </remarks>
        public XmlDocument Params
        {
            set
            {
                // A null document is ignored, so any previously parsed settings stay in place.
                if (value != null) ParseParams(value);
            }
        }

		/// <summary>
		/// IsValid tells whether the properties have been properly set
		/// </summary>
		/// <value>read only</value>
		protected virtual bool IsValid
		{
			// Defaults to invalid, so a command is refused until a derived class says otherwise.
			get { return false; }
		}


		/// <summary>
		/// Parse the Params to populate Command object.
		/// </summary>
		/// <param name="docParams">Params as XmlDocument.</param>
		/// <remarks>Override to implement the parsing.</remarks>
		protected virtual void ParseParams(XmlDocument docParams)
		{	
			// The base does nothing; a command that needs no settings may leave this as it is.
			return;
		} // ParseParams
		
	} // class SelrifenCommandBase
}
