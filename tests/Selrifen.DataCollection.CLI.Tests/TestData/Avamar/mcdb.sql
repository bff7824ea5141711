-- Avamar MCS database (mcdb) stand-in: the reporting views the Avamar plugin (010) reads, as tables with the
-- columns and types its queries use, and a small backup server's data. Times are UTC.
CREATE TABLE v_clients_2 (cid text, client_name text, display_client_name text, client_addr text, full_domain_name text,
  contact_name text, contact_phone text, contact_email text, contact_location text, contact_notes text,
  os_type text, agent_version text, client_type text, backed_up_ts timestamp);
INSERT INTO v_clients_2 VALUES
  ('c0', 'avamar01', 'avamar01', '127.0.0.1', '/MC_SYSTEM/avamar01', 'Ops', NULL, NULL, NULL, NULL, 'Linux', '19.4.0-124', 'Regular', NULL),
  ('c1', 'web01', 'web01.corp', '10.0.0.11', '/clients/web01', 'Web team', '555-0101', 'web@corp', 'DC1', NULL, 'Linux', '19.4.0-124', 'Regular', '2024-03-01 02:30:00'),
  ('c2', 'db01', 'db01.corp', '10.0.0.12', '/clients/db01', 'DBA', NULL, NULL, NULL, NULL, 'Windows', 'Unknown', 'VMACHINE', '2024-03-01 05:00:00');

CREATE TABLE v_plugins (client_name text, version text);
CREATE TABLE v_compatibility (component text, version text);
INSERT INTO v_compatibility VALUES ('db_schema_version', '19.4.0');

CREATE TABLE v_activities_2 (session_id text, cid text, client_name text, display_name text, type text, status_code integer,
  error_code integer, started_ts timestamp, scheduled_start_ts timestamp, completed_ts timestamp, num_of_files double precision,
  bytes_scanned double precision, bytes_new double precision, bytes_modified double precision, bytes_modified_sent double precision,
  bytes_modified_not_sent double precision, effective_path text, group_name text, wid text, dataset text, plugin_name text,
  server text, ddr_hostname text, client_os text, client_ver text, effective_expiration_ts bigint, expiration timestamp);
INSERT INTO v_activities_2 VALUES
  ('9170925300001', 'c1', 'web01', 'web01.corp', 'Scheduled Backup', 30000, 0, '2024-03-01 02:00:00', '2024-03-01 01:55:00', '2024-03-01 02:30:00',
   120, 10737418240, 2097152, 1048576, 1048576, 0, '/var/www', 'Nightly', 'Daily-Nightly-1709258400000', '/Linux Dataset', 'Linux File System',
   'Avamar', NULL, 'Linux', '19.4.0-124', 1711850400, '2099-01-01 00:00:00'),
  ('9170925300002', 'c2', 'db01', 'db01.corp', 'Scheduled Backup', 30999, 10007, '2024-03-01 04:00:00', '2024-03-01 03:55:00', '2024-03-01 05:00:00',
   0, 0, 0, 0, 0, 0, 'C:\Data', 'Nightly', 'Daily-Nightly-1709265600000', '/Linux Dataset', 'Windows File System',
   'DD', 'dd01.corp', 'Windows', '19.4.0-124', 1711857600, '2024-03-31 04:00:00'),
  ('9170925300003', 'c1', 'web01', 'web01.corp', 'On-Demand Backup', 30000, 0, '2024-02-20 10:00:00', '2024-02-20 10:00:00', '2024-02-20 10:10:00',
   10, 1073741824, 4096, 4096, 4096, 0, '/var/www', 'Nightly', 'Daily-Nightly-1708423200000', '/Linux Dataset', 'Linux File System',
   'Avamar', NULL, 'Linux', '19.4.0-124', 1711000000, '2024-03-20 10:00:00'),
  ('9170925300005', 'c1', 'web01', 'web01.corp', 'On-Demand Backup', 30000, 0, '2024-02-10 10:00:00', '2024-02-10 10:00:00', '2024-02-10 10:10:00',
   10, 1073741824, 2048, 2048, 2048, 0, '/var/www', 'Nightly', 'Daily-Nightly-1707559200000', '/Linux Dataset', 'Linux File System',
   'Avamar', NULL, 'Linux', '19.3.0-100', 1711000000, '2099-01-01 00:00:00'),
  ('9170925300004', 'c0', 'avamar01', 'avamar01', 'Capacity Report', 30000, 0, '2024-03-01 07:00:00', '2024-03-01 07:00:00', '2024-03-01 07:01:00',
   0, 0, 0, 0, 0, 0, '/', 'Nightly', 'x', NULL, NULL, 'Avamar', NULL, 'Linux', '19.4.0-124', NULL, NULL);

CREATE TABLE v_repl_activities (session_id text, client_name text, type text, domain text, status_code integer, error_code integer,
  started_ts timestamp, scheduled_start_ts timestamp, completed_ts timestamp, bytes_scanned double precision, bytes_new double precision,
  bytes_modified_sent double precision, bytes_modified_not_sent double precision, server text, wid text);
INSERT INTO v_repl_activities VALUES
  ('9170925300010', 'web01', 'Replication Source', '/clients', 30000, 0, '2024-03-01 06:00:00', '2024-03-01 06:00:00', '2024-03-01 06:20:00',
   10737418240, 0, 524288, 0, 'Avamar', 'Repl-Replication-1709272800000');

CREATE TABLE v_groups (domain text, name text, group_type text, enabled boolean, schedule_domain text, schedule_name text,
  retention_domain text, retention_name text, dataset_domain text, dataset_name text);
INSERT INTO v_groups VALUES
  ('/', 'Nightly', 'REGULAR', true, '/', 'Daily', '/', 'Keep30', '/', 'Linux Dataset'),
  ('/clients', 'Repl', 'REPLICATE', false, '/', 'Weekly', '/', 'Keep30', '/', 'Linux Dataset');

CREATE TABLE v_group_members (domain text, group_name text, cid text);
INSERT INTO v_group_members VALUES ('/', 'Nightly', 'c1'), ('/', 'Nightly', 'c2'), ('/clients', 'Repl', 'c1');

CREATE TABLE v_ds_commands (domain text, dataset_name text, plugin_name text, command_name text, value text);
INSERT INTO v_ds_commands VALUES ('/', 'Linux Dataset', 'Linux File System', 'brtype', 'incremental');

CREATE TABLE v_schedules_2 (domain text, name text, description text, recur_interval text, start_time timestamp, total_duration interval);
INSERT INTO v_schedules_2 VALUES
  ('/', 'Daily', 'Every night', 'daily', '2024-01-01 20:00:00', '8 hours'),
  ('/', 'Weekly', 'Sundays', 'weekly', '2024-01-07 22:00:00', '4 hours');

CREATE TABLE v_sch_recurrence (domain text, name text, modifier text, value text);
INSERT INTO v_sch_recurrence VALUES ('/', 'Weekly', 'day_of_week', 'Sunday');

CREATE TABLE v_retention_policies (domain text, name text, pol_id integer, policy_no integer, duration integer, expiration_date bigint,
  unit integer, daily integer, weekly integer, monthly integer, yearly integer);
INSERT INTO v_retention_policies VALUES ('/', 'Keep30', 7, 1, 30, NULL, 1, 0, 0, 0, 0);

CREATE TABLE v_datasets (ds_id integer, domain text, name text);
INSERT INTO v_datasets VALUES (3, '/', 'Linux Dataset');
CREATE TABLE v_ds_targets (domain text, dataset_name text, value text, plugin_name text);
INSERT INTO v_ds_targets VALUES ('/', 'Linux Dataset', 'ALL', 'Linux File System');
CREATE TABLE v_ds_includes (domain text, dataset_name text, value text, plugin_name text);
INSERT INTO v_ds_includes VALUES ('/', 'Linux Dataset', '/var/www', 'Linux File System');
CREATE TABLE v_ds_excludes (domain text, dataset_name text, value text, plugin_name text);
INSERT INTO v_ds_excludes VALUES ('/', 'Linux Dataset', '/var/tmp', 'Linux File System');

CREATE TABLE v_node_space (date_time timestamp, node integer, disk integer, capacity_mb double precision, utilization double precision);
INSERT INTO v_node_space VALUES
  ('2024-03-01 00:00:00', 0, 0, 1000, 10), ('2024-03-02 00:00:00', 0, 0, 2048000, 40), ('2024-03-02 00:00:00', 0, 1, 2048000, 25);
CREATE TABLE v_ddr_node_space (date_time timestamp, ddr_hostname text, capacity_gib double precision, utilization double precision);
INSERT INTO v_ddr_node_space VALUES ('2024-03-02 00:00:00', 'dd01.corp', 1000, 50);

CREATE TABLE v_gcstatus (gcstatusid bigint, start_time timestamp, end_time timestamp, elapsed_time bigint, node_count integer,
  indexstripes_total integer, indexstripes_processed integer, chunks_deleted integer, bytes_recovered bigint, passes integer, result text);
INSERT INTO v_gcstatus VALUES
  (41, '2024-03-01 08:00:00', '2024-03-01 08:40:00', 2400, 1, 512, 512, 3400, 734003200, 2, 'OK'),
  (40, '2024-02-20 08:00:00', '2024-02-20 08:30:00', 1800, 1, 512, 512, 100, 1000, 1, 'OK');
