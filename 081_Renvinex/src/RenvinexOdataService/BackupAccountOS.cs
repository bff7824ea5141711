using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
namespace Renvinex.RenvinexOdataService
{
[Microsoft.OData.Client.KeyAttribute(new string[] {
        "Id"})]
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountOS")]
    public class BackupAccountOS : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Create a new instance of the BackupAccountOS class.
        /// </summary>
        /// <param name="ID">Initial value of the Id property. </param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BackupAccountOS CreateBackupAccountOS(long ID)
        {
            return new BackupAccountOS(){Id = ID};
        }

        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;

        /// <summary>
        /// There are no comments for Property Family in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Family")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Family
        {
            get
            {
                return this._Family;
            }
            set
            {
                this._Family = value;
                this.OnPropertyChanged("Family");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Family;

        /// <summary>
        /// There are no comments for Property Architecture in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Architecture")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Architecture
        {
            get
            {
                return this._Architecture;
            }
            set
            {
                this._Architecture = value;
                this.OnPropertyChanged("Architecture");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Architecture;

        /// <summary>
        /// There are no comments for Property BackupAccount in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupAccount")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceCollection<BackupAccounts> BackupAccount
        {
            get
            {
                return this._BackupAccount;
            }
            set
            {
                this._BackupAccount = value;
                this.OnPropertyChanged("BackupAccount");
            }
        }

        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is called when a property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<BackupAccounts> _BackupAccount = new Microsoft.OData.Client.DataServiceCollection<BackupAccounts>(null, Microsoft.OData.Client.TrackingMode.None);
    }
}
