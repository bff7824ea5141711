/*
 * Exception carrying a validation code with its message and optional inner exception; the
 * message-only constructor sets the code to Generic.
 */
using System;

namespace AlvaNix.BrData
{
public class TBrValidationException : Exception
{
private TBrValidationExceptionCode mv_VECode;

public TBrValidationException(string msg, Exception ex = null)
: base(msg, ex)
{
mv_VECode = TBrValidationExceptionCode.Generic;
}

public TBrValidationException(string msg, TBrValidationExceptionCode veCode, Exception ex = null)
: base(msg, ex)
{
mv_VECode = veCode;
}

public TBrValidationExceptionCode GetVECode()
{
return mv_VECode;
}
}
}
