namespace Renvinex.RenvinexOdataService
{
    /// <summary>
    /// There are no comments for BackupAccountViewSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountViewSingle")]
    public class BackupAccountViewSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountView>
    {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Restores> _Restores;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Backups> _Backups;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BackupAccountFields> _ExtraFields;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BackupAccountPlugins> _Plugins;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Analysis> _BackupAnalyses;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AuditBackupAccounts> _AccountAudits;

        /// <summary>
        /// Initialize a new BackupAccountViewSingle object.
        /// </summary>
        public BackupAccountViewSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new BackupAccountViewSingle object.
        /// </summary>
        public BackupAccountViewSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new BackupAccountViewSingle object.
        /// </summary>
        public BackupAccountViewSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountView> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Restores in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Restores")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Restores> Restores
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Restores == null))
                {
                    this._Restores = this.Context.CreateQuery<Restores>(this.GetPath("Restores"));
                }
                return this._Restores;
            }
        }
        /// <summary>
        /// There are no comments for Backups in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Backups")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Backups> Backups
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Backups == null))
                {
                    this._Backups = this.Context.CreateQuery<Backups>(this.GetPath("Backups"));
                }
                return this._Backups;
            }
        }
        /// <summary>
        /// There are no comments for ExtraFields in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ExtraFields")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BackupAccountFields> ExtraFields
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ExtraFields == null))
                {
                    this._ExtraFields = this.Context.CreateQuery<BackupAccountFields>(this.GetPath("ExtraFields"));
                }
                return this._ExtraFields;
            }
        }
        /// <summary>
        /// There are no comments for Plugins in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Plugins")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BackupAccountPlugins> Plugins
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Plugins == null))
                {
                    this._Plugins = this.Context.CreateQuery<BackupAccountPlugins>(this.GetPath("Plugins"));
                }
                return this._Plugins;
            }
        }
        /// <summary>
        /// There are no comments for BackupAnalyses in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupAnalyses")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Analysis> BackupAnalyses
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BackupAnalyses == null))
                {
                    this._BackupAnalyses = this.Context.CreateQuery<Analysis>(this.GetPath("BackupAnalyses"));
                }
                return this._BackupAnalyses;
            }
        }
        /// <summary>
        /// There are no comments for AccountAudits in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccountAudits")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AuditBackupAccounts> AccountAudits
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccountAudits == null))
                {
                    this._AccountAudits = this.Context.CreateQuery<AuditBackupAccounts>(this.GetPath("AccountAudits"));
                }
                return this._AccountAudits;
            }
        }
    }
}
