-- The event log of one completed job (RenveVel.Dto.JobEventLog): the messages logged for job @JobID from its start
-- (@TimeFrom) to its end (@TimeTo), both UTC, oldest first.
SELECT l.Id, l.LogUtcTime, l.Severity, l.JobType, l.ServerHostId, l.TargetHostId, l.SourceRpsHostId, l.TargetRpsHostId,
       l.SourceDataStoreUUID, l.TargetDataStoreUUID, l.PlanUUID, l.TargetPlanUUID, l.MessageText, l.AgentRecordId, l.MessageId
FROM job_log l WITH (NOLOCK)
WHERE l.JobId = @JobID AND l.LogUtcTime >= @TimeFrom AND l.LogUtcTime <= @TimeTo
ORDER BY l.LogUtcTime, l.Id
