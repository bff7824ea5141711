using System;
using AlvaNix.BrData;
using AlvaNix.Common;

namespace AlvaNix.BrDbo {
  public partial class TBrSfHistoryHtmlDbo {
    /// <summary>
    /// Renders the tree report (criteria SfHtmlTree): an index page, the report's first page,
    /// listing each first-level item (server) linked to its own group pages and under it its
    /// second-level items (clients); then each group's pages ("_G" and the id in the file name),
    /// paged like the grid and linking back to the index. Shared reports store the index as text 1
    /// and each group's pages after it; captured output holds the index, then the group pages.
    /// </summary>
    private void WriteSfHistoryTree() {
      try {
        mv_dboIndex = new TBrSfHistIndexHtmlDbo();
        mv_dboIndex.SetQueryCriteria( mv_queryCriteria );
        mv_dboIndex.SetCaptureOutput( mv_bCaptureOutput );
        mv_dboIndex.StartIndexPage();

        // The group pages' text indices are reserved before any page is written, because the
        // drill-down links in WriteSquare claim the indices after them.
        mv_nNextReportTextIndex = 2;
        foreach ( IBrSfLevel1Item level1Item in mv_theData.GetItems() ) {
          mv_stlSubPageIndexes[level1Item.GetId()] = mv_nNextReportTextIndex;
          ComputePageCount( mv_theData.CountLevel2and3RowsForLevel1( level1Item ), mv_nLinesPerPage );
          mv_nNextReportTextIndex += mv_nPageCount;
        }

        foreach ( IBrSfLevel1Item level1Item in mv_theData.GetItems() ) {
          mv_strGroupName = level1Item.GetName();
          mv_nSubFileId = level1Item.GetId();
          mv_strSubFileName = String.Format( uc_strSubFileNameFmt, uc_strGroupPrefixCode, mv_nSubFileId.ToString( "X8" ) );
          ComputePageCount( mv_theData.CountLevel2and3RowsForLevel1( level1Item ), mv_nLinesPerPage );
          SetOutputFileName( 1 );
          mv_dboIndex.UpdateServerFile( mv_strFirstPageUrl );
          mv_dboIndex.WriteServerRow( level1Item.GetName() );

          if ( OpenOutput() ) {
            PutLine( GetHeaderBlock() );
            mv_nGridLineIndex = 0;
            StartSfHistoryGrid();
            WriteRowsOfSquares( level1Item );
            PutLine( gc_strEndTable );
            PutLine( "</div>" );
            WriteSfPageNavigation( mv_ServerItem );
            WriteSfHistoryLegendBottom();
            PutLine( GetFooterBlock() );
          }
          CloseOutput();
        }

        mv_dboIndex.WaitUpdate();
        if ( mv_bCaptureOutput && !IsSharedReport() ) {
          TStringList output = new TStringList();
          output.AddStrings( mv_dboIndex.GetOutput() );
          output.AddStrings( mv_resultOutput );
          mv_resultOutput = output;
        }
      }
      catch ( Exception e ) {
        SetOutputError( e.Message );
      }
    }
  }
}
