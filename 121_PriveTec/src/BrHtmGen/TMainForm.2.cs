using System;

namespace PriveTec.BrHtmGen
{
   public partial class TMainForm
   {
      /// <summary>
      /// The report index (option ReportIndex) is not part of this program's sources.
      /// </summary>
      private void CreateIndex()
      {
         throw new NotSupportedException( "Creating the report index is not supported." );
      }
   }
}
