/*
 * Runs queued report iterations in batches. AddIteration queues iterations in FIterations.
 * Generate walks that list, keeping at most MaxSchedReportThreads active iterations for this host
 * at once. For each queued entry it builds a fresh iteration from the entry's Id, which loads the
 * shared report from the database. Each pass through the loop exports at most one ready iteration,
 * then removes and disposes it, which frees a slot for the next queued entry.
 */
using System;
using System.Collections.Generic;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrDbo;

namespace PriveTec.BrHtmGen
{
    public class TReportGenerator : TObject, IDisposable
    {
        public class TReportIteration : TObject, IDisposable
        {
            /// <summary>
            /// Ids for iterations that are not shared start at 1000 and rise by one per such
            /// iteration. This static counter is shared by every instance.
            /// </summary>
            private static Int32 nextFid = 1000;

            public Int32 Id { get; private set; }
            public Boolean IsSharedReport { get; private set; }
            public IBrCustomReportItem CustomReport { get; private set; }

            private Boolean _isDisposed = false;


            private void ModelReady(TObject moSender)
            {
                throw new NotImplementedException();
            }

            public TReportIteration()
            {
                IsSharedReport = false;
                // The post-increment hands out the current value and advances the counter, so the
                // first two such iterations get 1000 and 1001.
                _initialize(nextFid++);
            }

            public TReportIteration(Int32 sharedReportId)
            {
                IsSharedReport = true;
                // The shared report id becomes the iteration Id, and _initialize then loads the
                // report stored under that id.
                _initialize(sharedReportId);
            }

            ~TReportIteration()
            {
                Dispose(false);
            }

            public void Dispose()
            {
                Dispose(true);
            }

            private void Dispose(Boolean disposing)
            {
                // The flag is checked again inside the lock, so two threads disposing at the same
                // time still run the cleanup only once.
                if (_isDisposed == false)
                {
                    lock (this)
                    {
                        if (_isDisposed == false)
                        {
                            _isDisposed = true; // Set before to be sure not called twice
                            DisposeObjectData(); // Called only once
                        }
                    }
                }
            }

            private void DisposeObjectData()
            {
            }

            private void _initialize(Int32 id)
            {
                DateTime dtStart = DateTime.Now;

                Id = id;

                Logger.LogInfo(string.Format("Loading information for web report (id: {0})", Id));
                Logger.LogInfo(string.Format("Iteration (id {0}): Objects creating started", Id));

                // CustomReport is loaded only for shared reports. For other iterations it stays
                // null.
                if (IsSharedReport)
                    CustomReport = TBrSharedReportDbo.GetSharedReportDbo().GetSharedReport(Id);
            }

            public void ExportReport()
            {
                throw new NotImplementedException();
            }

            public Boolean IsReady()
            {
                throw new NotImplementedException();
            }

            public THandle GetModelThreadHandle()
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Holds the queued iterations. Generate reads them by index and never removes them, so the
        /// list keeps every added entry.
        /// </summary>
        private List<TReportIteration> FIterations;

        public TReportGenerator() : base()
        {
            FIterations = new List<TReportIteration>();
        }

        ~TReportGenerator()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(Boolean disposing)
        {
        }

        public void AddIteration(TReportIteration reportIteration)
        {
            FIterations.Add(reportIteration);
        }
        
        /// <summary>
        /// Returns 1 in every case.
        /// </summary>
        public Int32 Generate()
        {
            Int32 nIndex = 0;
            TReportIteration moReportIteration = null;
            var liReportIterationSet = new List<TReportIteration>();
            Int32 nReportIterationSetMaxSize = 0;
            Int32 result = 1;

            // Fills the active set up to the maximum size from the queue in order, and advances
            // nIndex past each entry it takes. With a maximum of 2 and 5 entries, the first call
            // takes entries 0 and 1.
            Action appendItems = () =>
            {
                while (nIndex < FIterations.Count && liReportIterationSet.Count < nReportIterationSetMaxSize)
                {
                    moReportIteration = new TReportIteration(FIterations[nIndex].Id);
                    liReportIterationSet.Add(moReportIteration);
                    nIndex++;
                }
            };

            // Exports only the first ready iteration it finds, then breaks. Breaking after
            // RemoveAt keeps the loop index from skipping the element that shifts into place i.
            Action exportReady = () =>
            {
                for (Int32 i = 0; i < liReportIterationSet.Count; i++)
                {
                    moReportIteration = liReportIterationSet[i];

                    if (moReportIteration.IsReady() == false) continue;

                    moReportIteration.ExportReport();

                    Logger.LogInfo(string.Format("Successfully generated web report (id: {0}, name: \"{1}\")", 
                        moReportIteration.Id, 
                        moReportIteration.CustomReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.reportname)));

                    liReportIterationSet.RemoveAt(i);
                    moReportIteration = Extensions.DisposeObject(moReportIteration);
                    break;
                }
            };

            // The limit is the MaxSchedReportThreads option value found for this host's
            // LocalHostName. It is read once, before the loop starts.
            nReportIterationSetMaxSize = BrGlobalVariables.GetOptionsData().FindOptionValue<String, Int32>(TBrOptionCode.MaxSchedReportThreads, BrGlobalVariables.GetOptionValue<String>(TBrOptionCode.LocalHostName));

            // The loop continues while iterations are active or entries remain queued. Each pass
            // tops up the set and then tries one export.
            while (liReportIterationSet.Count > 0 || nIndex < FIterations.Count)
            {
                appendItems();
                exportReady();
            }

            return result;
        }
    }
}
