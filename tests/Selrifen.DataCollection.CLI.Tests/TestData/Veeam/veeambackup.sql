-- Veeam Backup & Replication configuration database (PostgreSQL) stand-in: the tables the Veeam plugin (005) reads on
-- its PostgreSQL path, with the columns its queries use, and a small server's data: one backup job ("Daily VMs", a VM
-- backup to a Linux repository) whose session of 2024-03-01 backed up vm-app01 (full, success) and failed on vm-db01.
-- Times are UTC.
CREATE TABLE veeamproductversion (veeamproductid text, veeamproductversion text);
INSERT INTO veeamproductversion VALUES ('3e9ab0b1-0b33-4d1d-8b77-4a3c3cdcc0a1', '12.1.2.172');

CREATE TABLE hosts (id uuid PRIMARY KEY, name text, dns_name text, type integer, physical_host_id uuid);
INSERT INTO hosts VALUES ('11111111-0000-0000-0000-000000000001', 'esx01.corp', 'esx01.corp', 1, NULL);

CREATE TABLE backuprepositories (id uuid PRIMARY KEY, name text, type integer, path text, host_id uuid, status integer, creation_date timestamp);
INSERT INTO backuprepositories VALUES ('22222222-0000-0000-0000-000000000001', 'Linux Repo', 1, '/backups', '11111111-0000-0000-0000-000000000001', 0, '2023-01-01 00:00:00');
CREATE TABLE "backup.model.datadomainrepositoryservers" (repository_id uuid, dd_server_name text);
CREATE TABLE "backuprepositories.immutabilitysettings" (repository_id uuid, immutability_enabled boolean);

CREATE TABLE bjobs (id uuid PRIMARY KEY, name text, type integer, parent_job_id uuid, repository_id uuid, platform integer,
  options text, schedule text, schedule_enabled boolean, backup_policy_tag text, creation_date_utc timestamp, description text);
INSERT INTO bjobs VALUES ('33333333-0000-0000-0000-000000000001', 'Daily VMs', 0, NULL, '22222222-0000-0000-0000-000000000001', 0,
  '<JobOptionsRoot><RetainCycles>14</RetainCycles></JobOptionsRoot>',
  '<ScheduleOptions><OptionsDaily><Enabled>true</Enabled><Kind>Everyday</Kind><Time>2024-01-01T01:00:00</Time></OptionsDaily></ScheduleOptions>',
  true, 'Daily VMs', '2023-01-01 00:00:00', 'Nightly VM backup');

CREATE TABLE bobjects (id uuid PRIMARY KEY, type integer, object_name text, host_id uuid, platform integer, object_id text, path text, display_name text,
  viobject_type text);
INSERT INTO bobjects VALUES
  ('44444444-0000-0000-0000-000000000001', 1, 'vm-app01', '11111111-0000-0000-0000-000000000001', 0, 'vm-101', NULL, 'vm-app01', 'VirtualMachine'),
  ('44444444-0000-0000-0000-000000000002', 1, 'vm-db01', '11111111-0000-0000-0000-000000000001', 0, 'vm-102', NULL, 'vm-db01', 'VirtualMachine');
CREATE TABLE bobjectssensitiveinfo (bobject_id uuid, object_name text);
INSERT INTO bobjectssensitiveinfo VALUES ('44444444-0000-0000-0000-000000000001', 'vm-app01'), ('44444444-0000-0000-0000-000000000002', 'vm-db01');
CREATE TABLE ephostsview (bobject_id uuid, agent_version text);
CREATE TABLE objectsinjobs (id uuid, job_id uuid, object_id uuid, location text, type integer, vss_options text, approx_size bigint, "order" integer);
INSERT INTO objectsinjobs VALUES
  ('55555555-0000-0000-0000-000000000001', '33333333-0000-0000-0000-000000000001', '44444444-0000-0000-0000-000000000001', NULL, 0, NULL, 2147483648, 1),
  ('55555555-0000-0000-0000-000000000002', '33333333-0000-0000-0000-000000000001', '44444444-0000-0000-0000-000000000002', NULL, 0, NULL, 1073741824, 2);
CREATE TABLE linkedjobs (job_id uuid, linked_job_id uuid);
CREATE TABLE "backup.options" (backupid uuid, "key" text, value text);

CREATE TABLE "backup.model.jobsessions" (id uuid PRIMARY KEY, job_id uuid, job_name text, job_type integer, progress integer,
  creation_time timestamp, end_time timestamp, orig_session_id uuid, result integer, state integer, reason text, log_xml text,
  initiator_name text, usn bigint, operation text);
INSERT INTO "backup.model.jobsessions" VALUES
  ('66666666-0000-0000-0000-000000000001', '33333333-0000-0000-0000-000000000001', 'Daily VMs', 0, 100,
   '2024-03-01 01:00:00', '2024-03-01 01:40:00', '66666666-0000-0000-0000-000000000001', 2, -1, NULL, NULL, 'Scheduler', 0, NULL),
  ('66666666-0000-0000-0000-000000000002', '33333333-0000-0000-0000-000000000001', 'Daily VMs', 0, 40,
   '2024-03-02 01:00:00', '1900-01-01 00:00:00', '66666666-0000-0000-0000-000000000002', -1, 3, NULL, NULL, 'Scheduler', 0, NULL);
CREATE TABLE "backup.model.backupjobsessions" (id uuid PRIMARY KEY, is_full boolean, session_algorithm integer, is_retry boolean,
  will_be_retried boolean, parent_id uuid, backup_total_size bigint, backup_policy_name text, avg_speed bigint, processed_objects integer,
  processed_size bigint, read_size bigint, source_object_name text, stored_size bigint, total_objects integer, total_size bigint);
INSERT INTO "backup.model.backupjobsessions" VALUES
  ('66666666-0000-0000-0000-000000000001', true, 0, false, false, NULL, 4294967296, NULL, 1048576, 1, 2147483648, 2147483648, NULL,
   1073741824, 2, 3221225472),
  ('66666666-0000-0000-0000-000000000002', false, 2, false, false, NULL, 0, NULL, 2097152, 0, 536870912, 536870912, NULL, 0, 2, 3221225472);
CREATE TABLE "backup.model.backuptasksessions" (id uuid PRIMARY KEY, session_id uuid, creation_time timestamp, object_name text,
  status integer, reason text, object_id uuid, end_time timestamp, operation text, total_objects integer, processed_objects integer,
  read_size bigint, stored_size bigint, total_size bigint, processed_size bigint, mode integer, usn bigint, avg_speed bigint,
  change_tracking boolean, log_xml text);
INSERT INTO "backup.model.backuptasksessions" VALUES
  ('77777777-0000-0000-0000-000000000001', '66666666-0000-0000-0000-000000000001', '2024-03-01 01:00:00', 'vm-app01', 0, NULL,
   '44444444-0000-0000-0000-000000000001', '2024-03-01 01:30:00', NULL, 1, 1, 2147483648, 1073741824, 2147483648, 2147483648, 0, 0, 1048576, true, NULL),
  ('77777777-0000-0000-0000-000000000002', '66666666-0000-0000-0000-000000000001', '2024-03-01 01:05:00', 'vm-db01', 2, 'Failed to create VM snapshot',
   '44444444-0000-0000-0000-000000000002', '2024-03-01 01:40:00', NULL, 1, 0, 0, 0, 0, 0, 0, 0, 0, true, NULL),
  ('77777777-0000-0000-0000-000000000003', '66666666-0000-0000-0000-000000000002', '2024-03-02 01:00:00', 'vm-app01', 5, NULL,
   '44444444-0000-0000-0000-000000000001', '1900-01-01 00:00:00', NULL, 1, 0, 536870912, 268435456, 2147483648, 536870912, 1, 0, 2097152, true, NULL);
CREATE TABLE "backup.model.oibs" (id uuid, object_id uuid, approx_size bigint, product_version text, creation_time timestamp, product_id uuid,
  storage_id uuid, point_id uuid);
INSERT INTO "backup.model.oibs" VALUES ('88888888-0000-0000-0000-000000000001', '44444444-0000-0000-0000-000000000001', 2147483648, '12.1.2.172', '2024-03-01 01:30:00', '3e9ab0b1-0b33-4d1d-8b77-4a3c3cdcc0a1',
  '99999999-0000-0000-0000-000000000001', NULL);
CREATE TABLE sessionlog (id uuid, sessionid uuid, title text, description text, status integer, time timestamp);

CREATE TABLE "tape.jobs" (id uuid PRIMARY KEY, name text, full_mediapool_id uuid, incremental_mediapool_id uuid);
CREATE TABLE "tape.media_pools" (id uuid PRIMARY KEY, name text, options text, type integer);
CREATE TABLE "backup.model.sqlbackupintervalsess" (id uuid, task_sess_id uuid, start_time timestamp, end_time timestamp, result integer,
  read_size bigint, stored_size bigint, usn bigint, databases text);
CREATE TABLE "backup.model.restorejobsessions" (id uuid PRIMARY KEY, oib_id uuid, oib_creation_time timestamp, oib_display_name text, reason text);
CREATE TABLE "backup.model.restoretasksessions" (id uuid PRIMARY KEY, session_id uuid, object_id uuid, object_name text, creation_time timestamp,
  end_time timestamp, status integer, reason text, operation text, process text, usn bigint);
CREATE TABLE "backup.model.backups" (id uuid PRIMARY KEY, job_id uuid, job_name text, repository_id uuid, job_target_type integer);
INSERT INTO "backup.model.backups" VALUES ('aaaaaaaa-0000-0000-0000-000000000001', '33333333-0000-0000-0000-000000000001', 'Daily VMs', '22222222-0000-0000-0000-000000000001', 0);
CREATE TABLE "backup.model.storages" (id uuid PRIMARY KEY, backup_id uuid, file_path text, data_size bigint, backup_size bigint, creation_time timestamp,
  gfs_period integer, type integer, host_id uuid, object_id uuid, compress_ratio integer, dedup_ratio integer);
INSERT INTO "backup.model.storages" VALUES ('99999999-0000-0000-0000-000000000001', 'aaaaaaaa-0000-0000-0000-000000000001',
  'Daily VMs/vm-app01.vm-101D2024-03-01T010000_0A1B.vbk', 2147483648, 1073741824, '2024-03-01 01:30:00', 0, 0, NULL,
  '44444444-0000-0000-0000-000000000001', 50, 80);
CREATE TABLE "backup.model.oibssensitiveinfo" (oib_id uuid, vmname text, display_name text);
INSERT INTO "backup.model.oibssensitiveinfo" VALUES ('88888888-0000-0000-0000-000000000001', 'vm-app01', 'vm-app01');
CREATE TABLE "backup.model.points" (id uuid, backup_id uuid);
CREATE TABLE "tape.backups_info" (backup_id uuid);
CREATE TABLE "audit.records" (id uuid PRIMARY KEY, time_utc timestamp, username text, sid text, operation_type integer, operation_result integer);
CREATE TABLE "audit.recordparams" (record_id uuid, type integer, value text);
CREATE TABLE "backuprepositorycontainer.repositories" (id uuid, repositoryid uuid);
INSERT INTO "backuprepositorycontainer.repositories" VALUES ('bbbbbbbb-0000-0000-0000-000000000001', '22222222-0000-0000-0000-000000000001');
CREATE TABLE backuprepositorycontainer (id uuid PRIMARY KEY, totalspace bigint, freespace bigint);
INSERT INTO backuprepositorycontainer VALUES ('bbbbbbbb-0000-0000-0000-000000000001', 10995116277760, 8796093022208);
CREATE TABLE reportrepositoriesview (id uuid, name text, path text, total_space bigint, free_space bigint, used_space bigint, status integer,
  type integer, host_name text, description text, parent_rep_name text);
INSERT INTO reportrepositoriesview VALUES ('22222222-0000-0000-0000-000000000001', 'Linux Repo', '/backups', 10995116277760, 8796093022208,
  2199023255552, 0, 1, 'esx01.corp', 'Primary repository', NULL);
CREATE TABLE "tape.hosts" (id uuid PRIMARY KEY, name text);
CREATE TABLE "tape.libraries" (id uuid PRIMARY KEY, name text, tape_server_id uuid);
CREATE TABLE "tape.devices" (id uuid PRIMARY KEY, name text, state integer, type integer);
CREATE TABLE "tape.library_devices" (library_id uuid, device_id uuid);
CREATE TABLE "tape.tape_mediums" (id uuid PRIMARY KEY, name text, capacity bigint, remaining bigint, media_pool_id uuid, location_library_id uuid,
  location_type integer, media_time timestamp, original_slot integer, retired boolean);
