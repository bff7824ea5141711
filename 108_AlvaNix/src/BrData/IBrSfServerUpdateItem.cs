/*
 * Declares an id, a name and a success date and time.
 */
using System;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrSfServerUpdateItem : IUnknown
{
int GetId();
string GetName();
DateTime GetSuccessDateTime();
}
}
