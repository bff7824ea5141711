/*
 * Declares the callback shapes a model raises, each carrying the sender and, for some, an error or
 * progress text. Also declares a model contract that exposes those callbacks through getters,
 * reports its state and change date, and accepts requests to become busy or ready, to disable, to
 * update or to capture output.
 */
using System;

using AlvaNix.BrGlobals;
using AlvaNix.Common;

namespace AlvaNix.BrModels
{
	//***********************************************************
	// Model class support
	//***********************************************************

	public delegate void TBrModelErrorEvent (TObject moSender, IBcError error);
	public delegate void TBrModelEvent (TObject moSender);
	public delegate void TBrModelProgressEvent (TObject moSender, string message);

	public interface IBrModel
	{
		DateTime GetChangeDate (			);
		TBrModelEvent GetOnModelBusy (		);
		TBrModelEvent GetOnModelChanged (	);
		TBrModelEvent GetOnModelDisabled (	);
		TBrModelErrorEvent GetOnModelError ( );
		TBrModelProgressEvent GetOnModelProgress ( );
		TBrModelEvent GetOnModelReady (		);
		TBrModelEvent GetOnModelStopping (	);
		bool IsAccessible (					);
		bool IsBusy (						);
		/// <summary>
		/// Takes a reference time, so a caller can ask about changes since a date it kept, such as
		/// one read earlier from GetChangeDate.
		/// </summary>
		bool IsChanged ( DateTime dateSince );
		bool IsDisabled (					);
		bool IsEnabled (					);
		bool IsReady (						);
		bool IsStopping (					);
		bool IsValid (						);
		bool MakeBusy (						);
		bool MakeReady (					);
		void RequestDisable (				);
		void RequestUpdate (				);
		bool WaitUpdate (					);
		void SetCaptureOutput (	bool capture );
	}
}
