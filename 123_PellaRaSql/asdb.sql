-- The snapshot template asdb.db3 that PellaRaSql.exe copies for each dump (File.Copy("asdb.db3", ...)): the five
-- tables of the PellaRa catalog the plugin reads, with the names and types of 109_PellaRa/src/PellaRaDb.cs.
-- The build makes asdb.db3 from this script with sqlite3.
CREATE TABLE asjob (
    Id INTEGER NOT NULL PRIMARY KEY,
    no INTEGER NOT NULL,
    type INTEGER NOT NULL,
    status INTEGER NOT NULL,
    starttime DATETIME NOT NULL,
    endtime DATETIME NOT NULL,
    comment TEXT,
    owner TEXT,
    jhostname TEXT
);
CREATE TABLE asjobmap (
    jobId INTEGER NOT NULL,
    masterslaveflag INTEGER NOT NULL
);
CREATE TABLE assession (
    Id INTEGER NOT NULL PRIMARY KEY,
    jobId INTEGER NOT NULL,
    tapeId INTEGER NOT NULL,
    status INTEGER NOT NULL,
    type INTEGER NOT NULL,
    num INTEGER NOT NULL,
    method INTEGER NOT NULL,
    starttime DATETIME NOT NULL,
    endtime DATETIME NOT NULL,
    totalkb INTEGER NOT NULL,
    totalfiles INTEGER NOT NULL,
    totalmissed INTEGER NOT NULL,
    sizeOnTapeKB INTEGER NOT NULL,
    targetname TEXT,
    clientname TEXT,
    tapename TEXT
);
CREATE TABLE aslog (
    Id INTEGER NOT NULL PRIMARY KEY,
    jobId INTEGER NOT NULL,
    logtime DATETIME NOT NULL,
    sessId INTEGER NOT NULL,
    agenthost TEXT,
    msgtextId INTEGER NOT NULL,
    msgtext TEXT,
    msgtypeId INTEGER NOT NULL,
    severity INTEGER NOT NULL
);
CREATE TABLE asversion (
    majorversion INTEGER NOT NULL,
    minorversion INTEGER,
    buildnumber INTEGER
);
