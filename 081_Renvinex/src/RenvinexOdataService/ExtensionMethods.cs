/*
 * Adds key lookups to OData client queries, with two ByKey extensions per entity type that turn a
 * query over that type into a single-entity object addressed by key. Each body runs the same steps
 * in order: gather key values in a string-to-object dictionary, format them with
 * Microsoft.OData.Client.Serializer.GetKeyString for the query's context, and pass that text to
 * GetKeyPath on the same query to get the entity's path. The result type's constructor receives
 * the query's own Context and that path, so the returned object shares the source query's context.
 * The typed overloads only build the dictionary and then repeat the dictionary overload's body.
 * Most use one long stored under "Id", TracePerformance stores it under lowercase "id", and
 * Backups and Restores build two-part keys from an account id and a DateTimeOffset.
 */
namespace Renvinex.RenvinexOdataService
{
    /// <summary>
    /// Static and non-generic, as C# requires for extension methods; the static type of the query's
    /// element picks which pair of overloads the compiler binds to, and the class has no fields, so
    /// calls share no state here.
    /// </summary>
    public static class ExtensionMethods
    {
            /// <summary>
            /// General form for callers who already hold key values: the dictionary goes straight
            /// to GetKeyString, so its entry names and value types alone shape the key text, and
            /// nothing here checks them against the entity.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupGroupViewSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupGroupView> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                // The order is forced: the key text must exist before GetKeyPath can build the
                // path, and both the formatter and the result get Context from the same query, so
                // the result is always bound to that query's context.
                return new Renvinex.RenvinexOdataService.BackupGroupViewSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Shortcut for a single long key: ByKey(7) builds {"Id": 7} and then runs the
            /// dictionary overload's steps, so both calls address the same key; an int argument
            /// such as 7 widens implicitly to long and lands here.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupGroupViewSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupGroupView> _source, long id)
            {
                // A fresh dictionary per call, so no key state is shared between lookups or
                // callers.
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                // The long is boxed as System.Int64 when stored as object; on an empty dictionary
                // the indexer simply adds the entry.
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupGroupViewSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// With a null _source the extension call still runs, but reading _source.Context
            /// throws NullReferenceException before any key formatting happens.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountViewSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountView> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupAccountViewSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Chosen whenever the single argument is numeric, because a long cannot convert to
            /// IDictionary&lt;string, object&gt;; ByKey(12L) yields the one-entry key {"Id": 12}.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountViewSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountView> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                // The indexer, unlike Add, would overwrite rather than throw if the same name were
                // written twice; on this fresh dictionary the two behave alike.
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupAccountViewSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The this parameter is typed DataServiceQuery&lt;StorageServerView&gt;, so this
            /// overload binds only to queries over that element type and returns the matching
            /// Single type.
            /// </summary>
            public static Renvinex.RenvinexOdataService.StorageServerViewSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.StorageServerView> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.StorageServerViewSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// An id of 0 or below is not rejected; it is stored and formatted like any other long,
            /// and whether an entity has that key is not checked here.
            /// </summary>
            public static Renvinex.RenvinexOdataService.StorageServerViewSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.StorageServerView> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                // Same expression as the dictionary overload, which is what makes ByKey(id) and
                // ByKey with a dictionary holding a boxed long under "Id" produce the same path.
                return new Renvinex.RenvinexOdataService.StorageServerViewSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The caller's dictionary is only read through GetKeyString; the result receives the
            /// path built from it, never the dictionary itself.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupServersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupServers> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupServersSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 3: _keys holds Id → 3 as Int64, GetKeyString turns it into key text,
            /// the BackupServers query turns that into a path, and a BackupServersSingle is built
            /// on that query's context.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupServersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupServers> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupServersSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Caller-built keys pass through unchanged here; note that the typed overload for this
            /// type stores its key under lowercase "id", so a dictionary keyed "Id" holds a
            /// differently spelled name.
            /// </summary>
            public static Renvinex.RenvinexOdataService.TracePerformanceSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.TracePerformance> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.TracePerformanceSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// An int id widens implicitly, so ByKey(5) on a TracePerformance query resolves here
            /// and returns a TracePerformanceSingle.
            /// </summary>
            public static Renvinex.RenvinexOdataService.TracePerformanceSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.TracePerformance> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                // Unlike the other single-key overloads in this class, the name is lowercase "id";
                // it is handed to GetKeyString as-is, with no case adjustment in this code.
                _keys["id"] = id;
                return new Renvinex.RenvinexOdataService.TracePerformanceSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// A new StorageServerTraceSingle is built on every call; two calls with equal keys
            /// give two separate objects that share only the context.
            /// </summary>
            public static Renvinex.RenvinexOdataService.StorageServerTraceSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.StorageServerTrace> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.StorageServerTraceSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The dictionary allocated here is needed only until the key text is built; only the
            /// text and then the path flow onward.
            /// </summary>
            public static Renvinex.RenvinexOdataService.StorageServerTraceSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.StorageServerTrace> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.StorageServerTraceSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// For Backups the typed overload builds a two-part key, so a dictionary describing the
            /// same key needs both AccountId and BackupTime entries; this method forwards whatever
            /// entries it is given.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Backups> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Two-part key: both values go into one dictionary that GetKeyString formats together,
            /// so the path names one entity by account and time; accountId 42 with a given
            /// backupTime yields entries AccountId → 42 and BackupTime → that DateTimeOffset.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Backups> _source, long accountId, System.DateTimeOffset backupTime)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                // The two parts need distinct names to both survive; had both writes used one
                // name, the indexer would keep only the later value.
                _keys["AccountId"] = accountId;
                // The DateTimeOffset is boxed unchanged, offset included, so how the time appears
                // in the key follows GetKeyString's handling of that type rather than any
                // conversion here.
                _keys["BackupTime"] = backupTime;
                return new Renvinex.RenvinexOdataService.BackupsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Forwards caller-built keys unchanged; the typed overload below shows the two names
            /// it uses for Restores, AccountId and LogDateTime.
            /// </summary>
            public static Renvinex.RenvinexOdataService.RestoresSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Restores> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.RestoresSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Mirrors the Backups two-part overload, but the time part is stored under LogDateTime
            /// instead of BackupTime.
            /// </summary>
            public static Renvinex.RenvinexOdataService.RestoresSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Restores> _source, long accountId, System.DateTimeOffset logDateTime)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["AccountId"] = accountId;
                _keys["LogDateTime"] = logDateTime;
                // Both entries are in place before this call, so one GetKeyString pass formats the
                // complete two-part key.
                return new Renvinex.RenvinexOdataService.RestoresSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// No try/catch surrounds the calls, so an exception from GetKeyString or GetKeyPath
            /// reaches the caller and no RollupsSingle is created.
            /// </summary>
            public static Renvinex.RenvinexOdataService.RollupsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Rollups> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.RollupsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Id 100 gives {"Id": 100}; beyond Context and GetKeyPath, nothing about the source
            /// query is consulted.
            /// </summary>
            public static Renvinex.RenvinexOdataService.RollupsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Rollups> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.RollupsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Called as query.ByKey(keys); this method assigns nothing on the query and only reads
            /// Context and calls GetKeyPath.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountMirrorsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountMirrors> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupAccountMirrorsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 8: {Id: 8} → key text → path on the mirrors query →
            /// BackupAccountMirrorsSingle on that query's context.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountMirrorsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountMirrors> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupAccountMirrorsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Element type and result type pair one-to-one, StorageServerMirrors to
            /// StorageServerMirrorsSingle, which keeps the result strongly typed without casts.
            /// </summary>
            public static Renvinex.RenvinexOdataService.StorageServerMirrorsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.StorageServerMirrors> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.StorageServerMirrorsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The full long range is accepted; even long.MaxValue is stored unchanged, since no
            /// arithmetic is done on it here.
            /// </summary>
            public static Renvinex.RenvinexOdataService.StorageServerMirrorsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.StorageServerMirrors> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.StorageServerMirrorsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Values are typed object, so the compiler accepts any value type; a mismatch with the
            /// entity's key type can only surface when the key is formatted or used, not at compile
            /// time.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountFieldsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountFields> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupAccountFieldsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Taking long fixes the key's type at compile time, so the boxed value GetKeyString
            /// sees from this overload is always an Int64.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountFieldsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountFields> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupAccountFieldsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// This body is identical in every dictionary overload except for the Single type
            /// constructed, so a change to key handling must be made in each copy.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountPluginsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountPlugins> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupAccountPluginsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 21: one-entry dictionary → key text → path → BackupAccountPluginsSingle
            /// on the plugins query's context.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountPluginsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountPlugins> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupAccountPluginsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The caller's dictionary is read only during this call; changing it afterwards does
            /// not alter the path already handed to the returned object.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AnalysisSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Analysis> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AnalysisSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Single-key shape, in contrast to the two-part overloads for Backups and Restores.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AnalysisSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Analysis> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AnalysisSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Suits callers who already have a key dictionary from elsewhere, sparing them a
            /// repack; the typed overload below covers a bare long id.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AnalysisInfosSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AnalysisInfos> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AnalysisInfosSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 1: {Id: 1} → AnalysisInfosSingle addressed under the AnalysisInfos
            /// query's path.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AnalysisInfosSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AnalysisInfos> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AnalysisInfosSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// GetKeyString gets the query's own context alongside the keys, the same context
            /// object that is later handed to the result.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AnalysisFeaturesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AnalysisFeatures> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AnalysisFeaturesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// An id of -1 is accepted and formatted like any other long, because the method has no
            /// range check.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AnalysisFeaturesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AnalysisFeatures> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AnalysisFeaturesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Each call works only on its arguments and the query's context, so concurrent calls
            /// share no state inside this class.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AuditBackupGroupsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AuditBackupGroups> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AuditBackupGroupsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// ByKey(9) here gives an AuditBackupGroupsSingle; the same id on a BackupGroups query
            /// gives a BackupGroupsSingle, because the query's element type decides the overload.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AuditBackupGroupsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AuditBackupGroups> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AuditBackupGroupsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The dictionary reaches GetKeyString with no null check in this method.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AuditBackupAccountsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AuditBackupAccounts> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AuditBackupAccountsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Id 15 builds the same one-entry shape as the BackupAccounts overload, but it
            /// resolves against this query and yields an AuditBackupAccountsSingle.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AuditBackupAccountsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AuditBackupAccounts> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AuditBackupAccountsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Returns a typed Single object built from context and path, not an entity instance;
            /// no entity data is read in this method.
            /// </summary>
            public static Renvinex.RenvinexOdataService.FeaturesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Features> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.FeaturesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 2: {Id: 2} → key text → path on the Features query → FeaturesSingle.
            /// </summary>
            public static Renvinex.RenvinexOdataService.FeaturesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Features> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.FeaturesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The result receives only the context and the path, and holds no reference to the
            /// source query object itself.
            /// </summary>
            public static Renvinex.RenvinexOdataService.ServerTypesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.ServerTypes> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.ServerTypesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            public static Renvinex.RenvinexOdataService.ServerTypesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.ServerTypes> _source, long id)
            {
                // A new Dictionary<string, object> uses the default ordinal string comparer, so
                // names are case-sensitive and "Id" and "id" would be separate entries.
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.ServerTypesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Each entity type gets its own pair keyed on its element type; adding a type means
            /// adding a new pair, since no shared generic helper is used.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccounts> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupAccountsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Id 42 gives a BackupAccountsSingle addressed on the BackupAccounts query's path, not
            /// BackupAccountView's, even for the same id value.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccounts> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupAccountsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Entries are not sorted or reordered here; the caller's dictionary goes to the
            /// formatter exactly as given.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupGroupsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupGroups> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupGroupsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// ByKey(9) here yields a BackupGroupsSingle, while the AuditBackupGroups pair turns
            /// the same id into a different result type.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupGroupsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupGroups> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupGroupsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The caller's dictionary is neither copied nor written to here; it is only passed to
            /// GetKeyString.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupGroupPluginsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupGroupPlugins> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupGroupPluginsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 5: one Int64 entry → path → BackupGroupPluginsSingle bound to the
            /// context that the plugins query came from.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupGroupPluginsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupGroupPlugins> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupGroupPluginsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Nothing sits between caller and formatter, so any extra entries the caller adds are
            /// forwarded along with the key entries.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupGroupStoragePoolsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupGroupStoragePools> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupGroupStoragePoolsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Id 64 gives {Id: 64}; this overload is picked for any single numeric argument, since
            /// no other ByKey for this element type takes a number.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupGroupStoragePoolsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupGroupStoragePools> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupGroupStoragePoolsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The path comes from the StoragePools query itself through GetKeyPath, so the key is
            /// attached to that query's location rather than to any entity set name written in this
            /// code.
            /// </summary>
            public static Renvinex.RenvinexOdataService.StoragePoolsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.StoragePools> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.StoragePoolsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 11: {Id: 11} → StoragePoolsSingle for key 11 on the StoragePools query.
            /// </summary>
            public static Renvinex.RenvinexOdataService.StoragePoolsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.StoragePools> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.StoragePoolsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Accepts any key shape, single or multi-part, since the entry count is not fixed
            /// here.
            /// </summary>
            public static Renvinex.RenvinexOdataService.RetentionPoliciesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.RetentionPolicies> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.RetentionPoliciesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Fixed shape: exactly one entry, Id, holding a long; any other shape needs the
            /// dictionary overload above.
            /// </summary>
            public static Renvinex.RenvinexOdataService.RetentionPoliciesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.RetentionPolicies> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.RetentionPoliciesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Nothing is cached between calls; looking up the same key twice repeats the
            /// formatting and path building and yields two distinct objects.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessUserRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessUserRoles> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AccessUserRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 30: {Id: 30} → key path → AccessUserRolesSingle, addressed by the Id
            /// value alone.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessUserRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessUserRoles> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AccessUserRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Returns synchronously with the Single object; it awaits nothing and starts no task.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessRoles> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AccessRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Id 4 gives {Id: 4}; an int literal 4 is widened to long at the call and boxed when
            /// stored.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessRoles> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AccessRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// A key name that does not match the entity is forwarded as-is; this method holds no
            /// metadata about AccessUsers keys with which to tell.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessUsersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessUsers> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AccessUsersSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 77: {Id: 77} → AccessUsersSingle bound to the query's context.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessUsersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessUsers> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AccessUsersSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The caller's keys become key text, the Tenants query turns that into a path, and
            /// context plus path become the TenantsSingle.
            /// </summary>
            public static Renvinex.RenvinexOdataService.TenantsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Tenants> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.TenantsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Id 1000 gives {Id: 1000}; the value passes through unchanged whatever its size.
            /// </summary>
            public static Renvinex.RenvinexOdataService.TenantsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Tenants> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.TenantsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Named entries let a caller use whatever key names GetKeyString accepts for this
            /// context; the typed overload below covers only a long Id.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessUserBrandsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessUserBrands> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AccessUserBrandsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 6: {Id: 6} → key path → AccessUserBrandsSingle.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessUserBrandsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessUserBrands> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AccessUserBrandsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The element type is singular, AccessUserType, and the result follows it as
            /// AccessUserTypeSingle, the same element-plus-Single pairing used for every type here.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessUserTypeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessUserType> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.AccessUserTypeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Id 3 gives {Id: 3}, stored under the capitalised Id like most typed overloads in
            /// this class.
            /// </summary>
            public static Renvinex.RenvinexOdataService.AccessUserTypeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.AccessUserType> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.AccessUserTypeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Extension calls bind at compile time on the static type, so a query whose static
            /// type is not DataServiceQuery&lt;UAMRoles&gt; does not reach this overload.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMRoles> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.UAMRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 12: {Id: 12} → UAMRolesSingle on the same context as the roles query.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMRoles> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.UAMRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The result keeps only a context and a path, so the key values themselves are not
            /// retained in typed form on it.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMRoleRightsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMRoleRights> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.UAMRoleRightsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Id 18 gives {Id: 18}; this overload addresses the entity by a single Id rather than
            /// by any pair of ids.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMRoleRightsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMRoleRights> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.UAMRoleRightsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// No key value gets special handling; the dictionary is forwarded to GetKeyString in
            /// one step.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMRightsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMRights> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.UAMRightsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 50: {Id: 50} → key path → UAMRightsSingle.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMRightsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMRights> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.UAMRightsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The whole method is one expression: format the keys, build the path, construct the
            /// result.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMRightCategoriesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMRightCategories> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.UAMRightCategoriesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 2: {Id: 2} → UAMRightCategoriesSingle on the categories query's
            /// context.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMRightCategoriesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMRightCategories> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.UAMRightCategoriesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Caller-supplied keys take the same route as the typed overload's single Id, so
            /// either form can address this type.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMUserRightsDeniedSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMUserRightsDenied> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.UAMUserRightsDeniedSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 14: {Id: 14} → key path → UAMUserRightsDeniedSingle.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMUserRightsDeniedSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMUserRightsDenied> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.UAMUserRightsDeniedSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// The result gets the query's context, not a new one, so the result and the source
            /// query refer to the same context object.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMUserCompaniesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMUserCompanies> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.UAMUserCompaniesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 25: {Id: 25} → key path → UAMUserCompaniesSingle.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMUserCompaniesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMUserCompanies> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.UAMUserCompaniesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Since the dictionary is forwarded unchanged, any key validation happens in
            /// GetKeyString or later, not in this class.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMUserProductsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMUserProducts> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.UAMUserProductsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 10: {Id: 10} → UAMUserProductsSingle tied to the user-products query's
            /// context.
            /// </summary>
            public static Renvinex.RenvinexOdataService.UAMUserProductsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.UAMUserProducts> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.UAMUserProductsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Products and CompanyProduct have separate pairs; the same id on their queries gives
            /// paths under different queries and different Single types.
            /// </summary>
            public static Renvinex.RenvinexOdataService.ProductsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Products> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.ProductsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 7: {Id: 7} → key path → ProductsSingle.
            /// </summary>
            public static Renvinex.RenvinexOdataService.ProductsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.Products> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.ProductsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Singular element name CompanyProduct maps to CompanyProductSingle, following the
            /// same pairing rule as every other type here.
            /// </summary>
            public static Renvinex.RenvinexOdataService.CompanyProductSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.CompanyProduct> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.CompanyProductSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Id 19 gives {Id: 19}; this overload addresses the entity by one Id rather than by
            /// any pair of ids.
            /// </summary>
            public static Renvinex.RenvinexOdataService.CompanyProductSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.CompanyProduct> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.CompanyProductSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Final pair in the class, with the same dictionary-forwarding body as each earlier
            /// pair.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountOSSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountOS> _source, System.Collections.Generic.IDictionary<string, object> _keys)
            {
                return new Renvinex.RenvinexOdataService.BackupAccountOSSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }

            /// <summary>
            /// Trace for id 31: {Id: 31} → key path → BackupAccountOSSingle on the same context as
            /// the source query.
            /// </summary>
            public static Renvinex.RenvinexOdataService.BackupAccountOSSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Renvinex.RenvinexOdataService.BackupAccountOS> _source, long id)
            {
                System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
                // Stored under the capitalised Id, as in every single-key overload except
                // TracePerformance's.
                _keys["Id"] = id;
                return new Renvinex.RenvinexOdataService.BackupAccountOSSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
            }
    }
}
