-- A Data Protector internal database (IDB, PostgreSQL) holding the media management tables the occupancy
-- collection reads (schema hpdpidb_app): one tape library LIB1 with two drives, an LTO pool with two cartridges
-- (blocks of 1 KB; protection_duration -1 is a medium whose data is protected permanently) and an empty file
-- library pool. Times are seconds since 1970.
CREATE SCHEMA hpdpidb_app;
CREATE TABLE hpdpidb_app.dp_medmng_library (uuid text, seq_id int, name text, owner text);
CREATE TABLE hpdpidb_app.dp_medmng_device (uuid text, seq_id int, name text, host text, owner text);
CREATE TABLE hpdpidb_app.dp_medmng_tape_drive (uuid text, seq_id int, tape_library_uuid text, tape_library_seq_id int);
CREATE TABLE hpdpidb_app.dp_medmng_media_class (class_id int, name text);
CREATE TABLE hpdpidb_app.dp_medmng_media_pool (uuid text, seq_id int, name text, media_class_id int);
CREATE TABLE hpdpidb_app.dp_medmng_cartridge (uuid text, seq_id int, description text, library_uuid text, library_seq_id int);
CREATE TABLE hpdpidb_app.dp_medmng_medium (uuid text, seq_id int, pool_uuid text, pool_seq_id int, cartridge_uuid text, cartridge_seq_id int,
    protection_duration bigint, blocks_used bigint, blocks_total bigint, time_creation bigint, time_last_write bigint);

INSERT INTO hpdpidb_app.dp_medmng_library VALUES ('lib-1', 1, 'LIB1', 'cm01');
INSERT INTO hpdpidb_app.dp_medmng_device VALUES ('drv-1', 1, 'LIB1_DRV1', 'mediasrv01', 'cm01'), ('drv-2', 1, 'LIB1_DRV2', 'mediasrv01', 'cm01');
INSERT INTO hpdpidb_app.dp_medmng_tape_drive VALUES ('drv-1', 1, 'lib-1', 1), ('drv-2', 1, 'lib-1', 1);
INSERT INTO hpdpidb_app.dp_medmng_media_class VALUES (20, 'LTO-ULTRIUM'), (40, 'B2D_FILE');
INSERT INTO hpdpidb_app.dp_medmng_media_pool VALUES ('pool-1', 1, 'Default LTO', 20), ('pool-2', 1, 'Default File', 40);
INSERT INTO hpdpidb_app.dp_medmng_cartridge VALUES ('cart-1', 1, 'LTO001', 'lib-1', 1), ('cart-2', 1, 'LTO002', 'lib-1', 1);
-- 2024-03-01 01:00:00 UTC is 1709254800.
INSERT INTO hpdpidb_app.dp_medmng_medium VALUES
 ('med-1', 1, 'pool-1', 1, 'cart-1', 1, -1, 400000, 1500000, 1709254800, 1709256600),
 ('med-2', 1, 'pool-1', 1, 'cart-2', 1, 30, 100000, 1500000, 1709168400, 1709170200);
