-- The tables of the NetWorker Management Console's GST database that the plugin's backup log query reads
-- (gst_action, gst_action_saveset, gst_device_activity, gst_manual_saveset, gst_recover_job), with one day of
-- activity of server nw01.example.com. Times are the server's local time (UTC here).
DROP TABLE IF EXISTS gst_action, gst_action_saveset, gst_device_activity, gst_manual_saveset, gst_recover_job;

CREATE TABLE gst_action (
    server_name varchar(255), policy_name varchar(80), group_name varchar(80), workflow varchar(80),
    workflow_start_time timestamp, workflow_job_id integer, action_name varchar(80),
    action_start_time timestamp, action_end_time timestamp, action_job_id integer,
    action_status varchar(20), action_type varchar(80));

CREATE TABLE gst_action_saveset (
    server_name varchar(255), workflow_start_time timestamp, action_job_id integer, job_id integer,
    status varchar(20), client_name varchar(255), save_set_name varchar(255), save_set_id varchar(55),
    start_time timestamp, save_time timestamp, level varchar(15), saveset_type varchar(80),
    save_set_size bigint, target_size bigint, save_set_flags bigint, number_files bigint,
    job_type varchar(80), clone_id bigint, media_type varchar(80));

CREATE TABLE gst_device_activity (
    server_name varchar(255), save_set_id varchar(55), media_type varchar(80), device varchar(255),
    volume_name varchar(80), pool varchar(80), session_size bigint);

CREATE TABLE gst_manual_saveset (
    server_name varchar(255), job_id integer, status varchar(20), client_name varchar(255),
    save_set_name varchar(255), save_set_id varchar(55), start_time timestamp, save_time timestamp,
    level varchar(15), saveset_type varchar(80), save_set_size bigint, target_size bigint,
    save_set_flags bigint, number_files bigint, job_type varchar(80), clone_id bigint, media_type varchar(80));

CREATE TABLE gst_recover_job (
    server_name varchar(255), name varchar(80), recover_comment varchar(80), start_time timestamp,
    end_time timestamp, status varchar(20), job_id integer, target_client varchar(255),
    common_recover_path varchar(255), size bigint, number_files bigint, type varchar(80));

-- Policy Gold, workflow Filesystems: its backup action (job 500) saved two save sets; one failed.
INSERT INTO gst_action VALUES
 ('nw01.example.com', 'Gold', 'Filesystems', 'Filesystems', '2024-03-01 10:00:00', 400, 'backup',
  '2024-03-01 10:00:00', '2024-03-01 10:30:00', 500, 'failed', 'backup'),
 ('nw01.example.com', 'Gold', 'Filesystems', 'Filesystems', '2024-02-27 10:00:00', 300, 'backup',
  '2024-02-27 10:00:00', '2024-02-27 10:30:00', 301, 'succeeded', 'backup');

INSERT INTO gst_action_saveset VALUES
 ('nw01.example.com', '2024-03-01 10:00:00', 500, 501, 'succeeded', 'fs01.example.com', '/data', '4051234   ',
  '2024-03-01 10:01:00', '2024-03-01 10:01:00', 'incr', 'Backup', 1048576000, 1048576000, 0, 120, 'save', 1709287260, 'Data Domain'),
 ('nw01.example.com', '2024-03-01 10:00:00', 500, 502, 'failed', 'db01.example.com', '/var/lib/db', '4051235',
  '2024-03-01 10:05:00', '2024-03-01 10:05:00', 'full', 'Backup', 0, 0, 0, 0, 'save', 1709287500, 'Data Domain');

INSERT INTO gst_device_activity VALUES
 ('nw01.example.com', '4051234', 'Data Domain', 'rd=nw01:dd01_dev1', 'dd01.example.com.001', 'DataDomain', 1048576000);

INSERT INTO gst_manual_saveset VALUES
 ('nw01.example.com', 601, 'succeeded', 'fs01.example.com', '/etc', '4051300', '2024-03-01 14:00:00', '2024-03-01 14:02:00',
  'full', 'Backup', 10485760, 10485760, 0, 40, 'save', 1709301600, 'adv_file');

INSERT INTO gst_recover_job VALUES
 ('nw01.example.com', 'Recover /data/report.txt', NULL, '2024-03-01 16:00:00', '2024-03-01 16:05:00', 'succeeded', 701,
  'fs01.example.com', '/data/report.txt', 4096, 1, 'file');
