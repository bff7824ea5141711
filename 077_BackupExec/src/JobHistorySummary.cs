/*
 * Holds one job history summary row, the job-level record that detail rows point to by
 * JobHistoryID. BexJob takes from it the ID, name, log file name, task type, final status and
 * error category, group times, total and DDup byte counts, retention hours and definition name.
 * Other fields, such as retries, device and media names and the per-job file totals, are not read
 * by BexJob. Its times are non-nullable DateTime, so an unset time reads as DateTime.MinValue
 * rather than null.
 */
using DbLinq;
using System;

namespace BackupExec
{
    #region Job History Summary   Class
    public class JobHistorySummary
    {
        public String AbortUserName { get; set; }               
        /// <summary>
        /// BexJob uses ActualStartTime, not OriginalStartTime, as the group start.
        /// </summary>
        public DateTime ActualStartTime { get; set; }           
        public String CategoryDescription { get; set; }         
        public long DataRetentionHours { get; set; }            
        public String DeviceName { get; set; }                   
        public long ElapsedTimeSeconds { get; set; }            
        public DateTime EndTime { get; set; }                   
        public long EraseType { get; set; }                     
        public long ExceptionFlags { get; set; }                
        /// <summary>
        /// BexJob reports this value when the detail row's error category is zero or null.
        /// </summary>
        public long FinalErrorCategory { get; set; }            
        public long FinalErrorCode { get; set; }                
        public String FinalErrorDescription { get; set; }         
        public long FinalJobStatus { get; set; }                  
        public bool IsJobActive { get; set; }                   
        public String JobHistoryID { get; set; }                
        public String JobID { get; set; }                       
        public String JobLogFileName { get; set; }                
        public String JobName { get; set; }                       
        public String MachineName { get; set; }                   
        public long? MaxRetries { get; set; }                   
        public String MediaName { get; set; }                     
        public String MediaSetName { get; set; }                  
        public DateTime OriginalStartTime { get; set; }         
        public String PolicyID { get; set; }                      
        public String ResourceContainerID { get; set; }           
        public String ResourceSelection { get; set; }             
        public long? RetryNumber { get; set; }                  
        public String ScriptName { get; set; }                    
        public long SlotCount { get; set; }                     
        public long SlotNumber { get; set; }                    
        public String TargetName { get; set; }                    
        public long TaskTypeID { get; set; }                    
        /// <summary>
        /// The file, directory and rate totals are double here, while the detail row keeps its
        /// counts as long.
        /// </summary>
        public double TotalCorruptFiles { get; set; }           
        public long TotalDataSizeBytes { get; set; }            
        public long DDupScannedByte { get; set; }               
        public long DDupStoredByte { get; set; }                
        public double TotalInUseFiles { get; set; }             
        public double TotalNumberOfDirectories { get; set; }    
        public double TotalNumberOfFiles { get; set; }          
        public double TotalRateMBMin { get; set; }              
        public double TotalSkippedFiles { get; set; }           
        public String UserName { get; set; }                      
        public long UtilityTaskSubType { get; set; }
        public String DefinitionName { get; set; }
    }
    #endregion
}
