-- Readers see the last committed row version and do not block writers: PostgreSQL's MVCC does this
-- already, as ALLOW_SNAPSHOT_ISOLATION and READ_COMMITTED_SNAPSHOT do on SQL Server.
SELECT 1
