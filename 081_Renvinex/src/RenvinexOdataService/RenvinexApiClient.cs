namespace Renvinex.RenvinexOdataService
{
    /// <summary>
    /// The container of the Renvinex OData service: the entity sets the plugin reads.
    /// </summary>
    public partial class RenvinexApiClient : Microsoft.OData.Client.DataServiceContext
    {
        /// <summary>
        /// Initialize a new RenvinexApiClient object.
        /// </summary>
        public RenvinexApiClient(global::System.Uri serviceRoot) :
                base(serviceRoot)
        {
        }

        /// <summary>
        /// There are no comments for Accounts in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BackupAccountView> Accounts =>
            this._Accounts ?? (this._Accounts = base.CreateQuery<BackupAccountView>("Accounts"));
        private Microsoft.OData.Client.DataServiceQuery<BackupAccountView> _Accounts;

        /// <summary>
        /// There are no comments for Backups in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Backups")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Backups> Backups =>
            this._Backups ?? (this._Backups = base.CreateQuery<Backups>("Backups"));
        private Microsoft.OData.Client.DataServiceQuery<Backups> _Backups;

        /// <summary>
        /// There are no comments for Restores in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Restores")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Restores> Restores =>
            this._Restores ?? (this._Restores = base.CreateQuery<Restores>("Restores"));
        private Microsoft.OData.Client.DataServiceQuery<Restores> _Restores;

        /// <summary>
        /// There are no comments for Analysis in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Analysis")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Analysis> Analysis =>
            this._Analysis ?? (this._Analysis = base.CreateQuery<Analysis>("Analysis"));
        private Microsoft.OData.Client.DataServiceQuery<Analysis> _Analysis;

        /// <summary>
        /// There are no comments for Groups in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Groups")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BackupGroupView> Groups =>
            this._Groups ?? (this._Groups = base.CreateQuery<BackupGroupView>("Groups"));
        private Microsoft.OData.Client.DataServiceQuery<BackupGroupView> _Groups;
    }

    /// <summary>
    /// Paging of entity set queries.
    /// </summary>
    public static class DataServiceQueryPaging
    {
        /// <summary>
        /// Every entity of the query: the first page, then each page its next link names, until a page has none.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> GetAllPages<T>(this Microsoft.OData.Client.DataServiceQuery<T> query)
        {
            var response = (Microsoft.OData.Client.QueryOperationResponse<T>)query.Execute();
            while (true)
            {
                foreach (T entity in response)
                    yield return entity;
                var next = response.GetContinuation();
                if (next == null)
                    yield break;
                response = query.Context.Execute(next);
            }
        }
    }
}
