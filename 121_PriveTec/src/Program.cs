/*
 * Entry point that loads global options from the command line, prints each option's name, type and
 * value, and runs the report generator startup. The exit code stays 0 unless an exception escapes,
 * which prints an error line and returns 1.
 */
using System;

using AlvaNix.Common;
using AlvaNix.BrGlobals;
using AlvaNix.BrDbo;
using AlvaNix.BrModels;

using PriveTec.BrHtmGen;


namespace PriveTec
{
   /// <summary>
   /// Entry point for the application.
   /// </summary>
   public class Program
   {
      private static int _resultCode;


      public static int Main( string[] args )
      {
         DateTime.UtcNow.UTCDateTimeToSQLString();
         // initialize the global variables
         BrGlobalVariables.Initialize(args);

         // write all global options to console
         Console.WriteLine( "Global Variables:" );
         foreach ( var data in BrGlobalVariables.GetOptionsData().OptionItems.Values )
         {
            // Each option's name and type are right-aligned in a 40-character column.
            Console.WriteLine( "   {0,40} = {1}", data.GetOptionName() + ":" + data.GetOptionValueType().Name, data.GetOptionToString() );
         }
         Console.WriteLine("");

         try
         {
            TMainForm mainForm = new TMainForm();
            mainForm.ModelReadyStartup();
         }
         catch (Exception error)
         {
            _resultCode = 1;
            Console.WriteLine( "###ERROR: {0}", error.Message );
         }

         return _resultCode;
      }
   }
}
