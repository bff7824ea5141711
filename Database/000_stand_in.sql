-- What the SQL Server stand-in (stubs/SqlServer) and the procedures written for it rely on.
--
-- How the stand-in maps SQL Server onto MariaDB (write the schema's procedures to it):
-- * A caller's parameter @x binds the procedure parameter x (or p_x, where x would hide a column), by name;
--   parameters the caller leaves out get NULL. OUT/INOUT parameters come back as output parameters.
-- * An OUT parameter named RETURN_VALUE becomes the procedure's return value (RETURN n in T-SQL).
-- * A table-valued parameter @x arrives as the temporary table `@x`, columns c1, c2, ... in the order of
--   the table type's columns (SqlClient sends no column names), for the length of the call.
-- * Temporary tables a text batch creates (#t) are MariaDB temporary tables named `#t`, which the
--   procedures the batch then calls read as `#t`.
-- * Result columns: BOOLEAN/BIT(1) read back as bit, TINYINT UNSIGNED as tinyint, CHAR(36) as
--   uniqueidentifier, DATETIME as datetime; integer results of expressions (COUNT(*), SUM of ints,
--   variables) as int when they fit.
-- * Table names are case-sensitive in MariaDB on Linux (procedure and column names are not): write them
--   in lower case, as the DAL's SQL does.
-- * T-SQL text a procedure reads from a table and runs (EXEC (@sql) in SQL Server; e.g. a rule's saved statement) goes
--   through tsql_text() below: the stand-in's rewrites that such statements need.
-- * Errors: SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '...' arrives as error 50000 (RAISERROR);
--   with MYSQL_ERRNO = n (n >= 50000) as error n.

DELIMITER //

-- CAST(x AS BIT): MariaDB casts to no boolean type, so the stand-in's rewrite calls this.
CREATE FUNCTION tsql_bit(v DOUBLE) RETURNS BOOLEAN DETERMINISTIC
RETURN v <> 0 //

-- Saved T-SQL text as the stand-in rewrites a batch: table hints (WITH (NOLOCK)) dropped, GETUTCDATE()/GETDATE() as
-- UTC_TIMESTAMP(3)/NOW(3), #t as the temporary table `#t`, backslashes literal (T-SQL strings have no escapes); and
-- LIKE's [_] (a literal underscore, as the rule wizard writes it) as \_.
CREATE FUNCTION tsql_text(t LONGTEXT) RETURNS LONGTEXT DETERMINISTIC
RETURN REGEXP_REPLACE(REGEXP_REPLACE(REGEXP_REPLACE(REGEXP_REPLACE(REPLACE(REPLACE(t, '\\', '\\\\'), '[_]', '\\_'),
  '(?i)WITH\\s*\\(\\s*NOLOCK\\s*\\)', ''), '(?i)GETUTCDATE\\s*\\(\\s*\\)', 'UTC_TIMESTAMP(3)'),
  '(?i)GETDATE\\s*\\(\\s*\\)', 'NOW(3)'), '#(\\w+)', '`#\\1`') //

DELIMITER ;
