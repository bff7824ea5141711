/*
 * Declares the change kinds and callbacks used for writable data and key changes. Also declares a
 * date range contract that maps dates to day indexes and back, exposes its bounds as Date and
 * DateTime, and is set from two DateTimes with an optional boundary hour.
 */
using System;

using AlvaNix.Common;

namespace AlvaNix.Common
{
    public enum TBrWritableChangeType
    {
        DBOnly,
        Normal,
        UIOnly,
    }

    public delegate void TBrKeyChangeEvent (IBcKeyedItem sender, string strKey);
    public delegate void TBrWritableDataEvent (IUnknown sender, TBrWritableChangeType changeType);


    public interface IBcDateRange
    {
        //range manipulation
        int			FindDayIndex (		DateTime dtDateTime		);
        Date		FindIndexDate (		int nDayIndex			);
        DateTime	FindIndexDateTime (	int nDayIndex			);
        int			GetBoundaryHour (							);
        int			GetDayCount (								);
        double		GetDuration (								);
        Date		GetFromDate (								);
        DateTime	GetFromDateTime (							);
        Date		GetToDate (									);
        DateTime	GetToDateTime (								);
        void		SetDateRange (DateTime dtFrom, DateTime dtTo, 
                                  int nBoundaryHour = -1	);
    }
}
