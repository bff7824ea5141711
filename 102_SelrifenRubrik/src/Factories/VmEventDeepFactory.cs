/*
 * Gathers snapshot-linked VM events from the Rubrik API for a batch of machines, covering every
 * event type in Constants.LoadEventTypes within the job's time window. Three nested
 * ExecutionStrategy.ForEach loops run over machines, then event types, then the events of each
 * page, each with its own parallelism cap. Every loop adds to one shared ConcurrentBag, and that
 * bag is the returned result. Events whose series the cache reports as committed are dropped
 * before LoadEvent sees them. LoadEvent keeps only events whose status fits the configured
 * BackupUpdateType, then turns each one into VmEvent records with real or placeholder snapshot
 * details.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using RubrikException = Selrifen.Rubrik.Api.RubrikException;

namespace Selrifen.Rubrik.Factories
{
   /// <summary>
   /// Deep variant of IVmEventFactory: the machine set and event types come from the caller and
   /// Constants, the time window from JobRequestParams, and already-committed event series are
   /// filtered through ICacheService.
   /// </summary>
   internal class VmEventDeepFactory : IVmEventFactory
   {
      private readonly JobRequestParams _jobRequestParams;
      private readonly ExecutionStrategy _executionStrategy;
      private readonly BackupUpdateType _backupUpdateType;
      private readonly RubrikService _rubrikService;
      private readonly RubrikApiClient _api;
      private readonly VmSnapshotDetailFactory _vmSnapshotDetailFactory;
      private readonly ICacheService _cacheService;

      public VmEventDeepFactory(JobRequestParams jobRequestParams, ExecutionStrategy executionStrategy,
         BackupUpdateType backupUpdateType, RubrikService rubrikService, RubrikApiClient api,
         VmSnapshotDetailFactory vmSnapshotDetailFactory, ICacheService cacheService )
      {
         _jobRequestParams = jobRequestParams;
         _executionStrategy = executionStrategy;
         _backupUpdateType = backupUpdateType;
         _rubrikService = rubrikService;
         _api = api;
         _vmSnapshotDetailFactory = vmSnapshotDetailFactory;
         _cacheService = cacheService;
      }


      /// <summary>
      /// Returns an empty bag, not null, when nothing is mined. Failures for one machine and event
      /// type are logged and do not stop the other pairs, so the bag may be partial.
      /// </summary>
      public ConcurrentBag<VmEvent> Factory( ConcurrentDictionary<string, VirtualMachineSummary> machines )
      {
         var resultVmEvents = new ConcurrentBag<VmEvent>();
         // MediaInventory runs produce no events, and a null machine map gives an empty result
         // instead of an exception.
         if ( _backupUpdateType == BackupUpdateType.MediaInventory ||
              machines == null )
            return resultVmEvents;

         _executionStrategy.ForEach( machines.Values,
            new ParallelOptions() { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel1 },
            virtualMachine =>
            {
               Logger.LogInfo( "GetVmEvents::Mining Rubrik Events of VM: {0}", virtualMachine?.Name );
               _executionStrategy.ForEach( Constants.LoadEventTypes,
                  new ParallelOptions() { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel2 },
                  eventType =>
                  {
                     try
                     {
                        Logger.LogInfo( "GetVmEvents::Mining Rubrik Event Type: {0} of VM: {1}", eventType, virtualMachine?.Name );
                        var machineId = virtualMachine?.Id;
                        // First page, with no after_id cursor. The window is bounded by the job's
                        // StartTime and EndTime, and only the latest event of each series is
                        // requested.
                        var response = _api.EventGet(
                           limit: Constants.RecordLimit,
                           after_id: null,
                           event_type: eventType,
                           object_ids: new[] { machineId },
                           status: null,
                           before_date: _jobRequestParams.EndTime,
                           after_date: _jobRequestParams.StartTime,
                           object_name: null,
                           show_only_latest: true,
                           filter_only_on_latest: true );

                        var hasMoreResults = false;
                        // This loop has no exit condition of its own and ends only at the break
                        // below, when a page reports HasMore as false or null.
                        for ( var iteration = 1; ; iteration++ )
                        {
                           hasMoreResults = response.HasMore.GetValueOrDefault( false );
                           Logger.LogInfo( $"GetVmEvents::Loading events iteration {iteration}: {response.Data.Count} of {response?.Total} " +
                                           $"Virtual Machine '{virtualMachine?.Name}' events type {eventType}" );

                           // The Where is lazy and runs when LoadEvent enumerates it. It drops
                           // events whose EventSeriesId the cache reports as committed, so series
                           // already handled are not emitted again.
                           var eventsSummaries = response?.Data?.Select( e => e?.EventSummary )
                              ?.Where( t => !_cacheService.IsCommitted( t?.EventSeriesId ) );

                           // A page is fully processed before the next one is requested, so paging
                           // is sequential for each machine and event type.
                           LoadEvent(eventType, resultVmEvents, virtualMachine, eventsSummaries);

                           if ( !hasMoreResults )
                              break;

                           // The cursor comes from the last record of the unfiltered page, so
                           // paging still advances when the cache filter has removed every event
                           // on that page.
                           response = _api.EventGet(
                              limit: Constants.RecordLimit,
                              after_id: _rubrikService.GetAfterId( response.Data.Last() ),
                              event_type: eventType,
                              object_ids: new[] { virtualMachine.Id },
                              status: null,
                              before_date: _jobRequestParams.EndTime,
                              after_date: _jobRequestParams.StartTime,
                              object_name: null,
                              show_only_latest: true,
                              filter_only_on_latest: true );
                        }
                     }
                     catch ( Exception ex )
                     {
                        // Any failure while paging ends that event type for this machine only.
                        // Records added from earlier pages stay in the shared bag.
                        Logger.LogError(
                           "GetMangedVolumeEvents::Mining Rubrik Events of VM: {0}. For type: {1}. Error: {2} - Stack: {3}",
                           virtualMachine.Name,
                           eventType,
                           ex.Message,
                           ex.StackTrace );
                     }
                  } );
            });

         return resultVmEvents;
      }

      /// <summary>
      /// Converts one page of event summaries into VmEvent records in parallel. Each event yields
      /// one record per snapshot reference, or a single record when it has none.
      /// </summary>
      private void LoadEvent(Event_type2 eventType, ConcurrentBag<VmEvent> results,
         VirtualMachineSummary virtualMachine, IEnumerable<EventSummary> bEvents)
      {
         // The null-conditional chain in the caller hands over null when the response or its Data
         // is null, and that page is then skipped.
         if ( bEvents == null )
            return;

         _executionStrategy.ForEach( bEvents,
            new ParallelOptions() { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 },
            bEvent =>
            {
               Logger.LogInfo( "LoadEvent::VirtualMachineSummary::Mining Rubrik event logic: {0}. VM: {1}", bEvent?.Id,
                  virtualMachine?.Name );

               // BackupLog keeps only events that ResultJobStatus accepts, InProgressJobs keeps
               // only events that InProgressJobStatus accepts, and any other update type keeps
               // nothing. The guarded cases must come before the plain ones, because the plain
               // labels would otherwise take every event.
               switch ( _backupUpdateType )
               {
                  case BackupUpdateType.BackupLog when ResultJobStatus.HasResultStatus( bEvent?.EventStatus ) == false:
                     Logger.LogInfo(
                        "LoadEvent::VirtualMachineSummary::" + nameof( BackupUpdateType.BackupLog ) + $":Stopping mining event {bEvent?.Id}"
                        + $" of VM: {virtualMachine?.Id}. Status: {bEvent?.EventStatus}" );
                     return;
                  case BackupUpdateType.InProgressJobs when InProgressJobStatus.HasProgressStatus(bEvent?.EventStatus) == false:
                     Logger.LogInfo(
                        "LoadEvent::VirtualMachineSummary::" + nameof( BackupUpdateType.InProgressJobs ) + $":Stopping mining event {bEvent?.Id}" +
                        $" of VM: {virtualMachine.Id}. Status: {bEvent?.EventStatus}" );
                     return;
                  case BackupUpdateType.BackupLog:
                  case BackupUpdateType.InProgressJobs:
                     break;
                  default:
                     return;
               }

               try
               {
                  // The series summary is fetched once per event and shared by all records built
                  // from that event.
                  var eventSeriesSummary = _api.EventSeriesByIdGet( bEvent?.EventSeriesId );
                  var relIds = _rubrikService.GetListOfRelId( bEvent.EventInfo );
                  var hasSnapshotRelIds = false;

                  // Only rel ids with the "Snapshot:::" prefix produce records, and other related
                  // ids are ignored. For example, "Snapshot:::abc" gives snapshotId "abc".
                  foreach ( var relId in relIds )
                  {
                     // Only dealing with snapshots associated with an Event for now.
                     if ( relId.StartsWith( "Snapshot:::" ) )
                     {
                        var snapshotId = relId.Substring( "Snapshot:::".Length );
                        VmSnapshotDetail snapshot = null;
                        SnapshotStorageStats snapshotStats = null;
                        // Any Api.RubrikException from either call replaces the snapshot with a
                        // placeholder and leaves the stats null. A 404 is expected and not logged,
                        // while other status codes log a warning. Other exception types skip this
                        // handler and abandon the rest of the event.
                        try
                        {
                           snapshot = _api.VmwareVmSnapshotByIdGet2( snapshotId );
                           snapshotStats = _rubrikService.GetSnapshotStats( snapshotId, virtualMachine?.Id );
                        }
                        catch ( RubrikException rex )
                        {
                           if ( rex.StatusCode != 404 )
                           {
                              Logger.LogWarn(
                                 $"LoadEvent::Unexpected behaviour mining the snapshot {snapshotId} " +
                                 $"for VM {virtualMachine?.Name} on the relatedId: {relId}" );
                           }

                           snapshot = _vmSnapshotDetailFactory.CreateDummySnapshot( virtualMachine, bEvent, snapshotId );
                        }

                        // A null snapshot returned without an exception is also replaced, so
                        // Snapshot is never null on a record.
                        var vmEvent = new VmEvent
                        {
                           Event = bEvent,
                           Machine = virtualMachine,
                           EventSeriesSummary = eventSeriesSummary,
                           Snapshot = snapshot ?? _vmSnapshotDetailFactory.CreateDummySnapshot( virtualMachine, bEvent, snapshotId ),
                           SnapshotStats = snapshotStats,
                           EventType = eventType
                        };
                        // Records that this event already has a snapshot record, which suppresses
                        // the placeholder record below.
                        hasSnapshotRelIds = true;
                        results.Add( vmEvent );
                     }
                  }

                  // An event with no snapshot reference still yields one record. Its placeholder
                  // is keyed by the event series id rather than a snapshot id, and it carries no
                  // stats.
                  if ( !hasSnapshotRelIds )
                  {
                     var vmEvent = new VmEvent
                     {
                        Event = bEvent,
                        Machine = virtualMachine,
                        EventSeriesSummary = eventSeriesSummary,
                        Snapshot = _vmSnapshotDetailFactory.CreateDummySnapshot( virtualMachine, bEvent, bEvent.EventSeriesId ),
                        EventType = eventType
                     };
                     results.Add( vmEvent );
                  }
               }
               catch ( RubrikException rex )
               {
                  Logger.LogError( "LoadEvent::Rubrik event logic issue:{0}", rex.Message );
               }
               catch ( Api.Internal.RubrikException rex )
               {
                  Logger.LogError( "LoadEvent::Api.Internal.Rubrik event logic issue:{0}", rex.Message );
               }
               catch ( Exception ex )
               {
                  Logger.LogError( "LoadEvent::Rubrik event logic unknown error:{0}, for event  {1}", ex.Message, bEvent.EventInfo );
               }
            } );
      }
   }
}
