/*
 * Handles an exception given a message plus any number of extra values.
 */
using System;

namespace Selrifen.Rubrik.Strategies
{
    internal interface IErrorTreatmentStrategy
    {
        void Execute(Exception ex, string msg, params object[] values);
    }
}
