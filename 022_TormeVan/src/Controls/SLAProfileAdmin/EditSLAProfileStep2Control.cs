/*
 * Second step of the SLA profile wizard, mapping the profile's integer errormask to 24 category
 * checkboxes plus one zero-byte checkbox. On the first activation it reads the profile and the
 * category names cached by the first step. It checks each box whose flag bit is set, labels the
 * six user-error boxes from the names, and disables every box for one fixed GUID.
 * StoreDataToContainer rebuilds the mask from scratch from the boxes and writes the profile back
 * under the same key. Both methods rely on the constants below for the flag order.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.CommonUI;

namespace TormeVan.Controls.SLAProfileAdmin
{
    public partial class EditSLAProfileStep2Control : TormeVan.Base.SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Each constant is a distinct power of two, from 1 (bit 0) to 8388608 (bit 23), so any set
        /// of categories fits in one int without overlap. cb01 through cb24 map to these constants
        /// in declaration order.
        /// </summary>
        public const int BACKUP_ABORTED_ERROR = 1;            // ALL Servers - Aborted by User
        public const int BACKUP_CONFIGURATION_ERROR = 2;      // ALL Servers - Configuration Error
        public const int BACKUP_FILE_BUSY_ERROR = 4;          // ALL Servers - Library file Busy
        public const int BACKUP_FILE_CORRUPT_ERROR = 8;       // ALL Servers - Backup set Corrupt
        public const int BACKUP_FILE_IO_ERROR = 16;           // ALL Servers - Backup I/O Error
        public const int BACKUP_FILE_LOCKED_ERROR = 32;       // ALL Servers - Library File In Use
        public const int BACKUP_FILE_PERMISSION_ERROR = 64;   // ALL Servers - File Permission Problems
        public const int BACKUP_FILE_VERIFY_ERROR = 128;      // ALL Servers - Backup File Verification Error
        public const int BACKUP_GROUP_ERROR = 256;            // ALL Servers - Group Error        
        public const int BACKUP_MEDIA_UNAVAILABLE_ERROR = 512;// ALL Servers - Intervention Required - Media Unavailable
        public const int BACKUP_MEDIA_IO_ERROR = 1024;        // ALL Servers - Media I/O Error
        public const int BACKUP_NETWORK_ERROR = 2048;         // ALL Servers - Network Problems
        public const int BACKUP_SOFTWARE_ERROR = 4096;        // ALL Servers - Generic software problems
        public const int BACKUP_TIMEOUT_ERROR = 8192;         // ALL Servers - Timeout Problems
        public const int BACKUP_UNKNOWN_ERROR = 16384;        // ALL Servers - Unknown
        public const int BACKUP_WINDOW_ERROR = 32768;         // ALL Servers - Failure to complete in time Problems
        public const int BACKUP_X1_ERROR = 65536;             // ALL Servers - Other Errors
        public const int BACKUP_X2_ERROR = 131072;            // ALL Servers - Other Errors
        public const int BACKUP_U3_ERROR = 262144;            // ALL Servers - User Error (3)         
        public const int BACKUP_U4_ERROR = 524288;            // ALL Servers - User Error (4)
        public const int BACKUP_U5_ERROR = 1048576;           // ALL Servers - User Error (5)
        public const int BACKUP_U6_ERROR = 2097152;           // ALL Servers - User Error (6)
        public const int BACKUP_U7_ERROR = 4194304;           // ALL Servers - User Error (7)
        public const int BACKUP_U8_ERROR = 8388608;           // ALL Servers - User Error (8)

        /// <summary>
        /// 16777215 is 2^24 - 1, which is the OR of all 24 flags above, i.e. the low 24 bits set.
        /// </summary>
        public const int BACKUP_ERROR_CODE_MASK = 16777215;

        protected Label Label1;
        /// <summary>
        /// One checkbox per flag, cb01 for bit 0 through cb24 for bit 23; cbZeroBytes reflects
        /// zerobytefullissuccess instead of a mask bit.
        /// </summary>
        protected CheckBox cb01;
        protected CheckBox cb02;
        protected CheckBox cb03;
        protected CheckBox cb04;
        protected CheckBox cb05;
        protected CheckBox cb06;
        protected CheckBox cb07;
        protected CheckBox cb08;
        protected CheckBox cb09;
        protected CheckBox cb10;
        protected CheckBox cb11;
        protected CheckBox cb12;
        protected CheckBox cb13;
        protected CheckBox cb14;
        protected CheckBox cb15;
        protected CheckBox cb16;
        protected CheckBox cb17;
        protected CheckBox cb18;
        protected CheckBox cb19;
        protected CheckBox cb20;
        protected CheckBox cb21;
        protected CheckBox cb22;
        protected CheckBox cb23;
        protected CheckBox cb24;
        protected CheckBox cbZeroBytes;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected override void OnStepActivated()
        {
            base.OnStepActivated();
            // Only the first activation loads from the profile, so box changes the user made are
            // not overwritten when the step is shown again.
            if (this.IsFirstActivation)
            {
                AppServer.DataContracts.SLAProfile slaProfileSelected = (AppServer.DataContracts.SLAProfile)WizardReference.GetDataFromDataContainer("CachedSLAProfile");
                // With no cached profile the controls keep their defaults, and the category
                // dictionary is never read.
                if (slaProfileSelected == null)
                {
                    return;
                }
                // Keys 1 to 6 are read below; a missing key makes the indexer throw
                // KeyNotFoundException.
                Dictionary<int, string> cachedUserErrorCategoryNames = (Dictionary<int, string>)WizardReference.GetDataFromDataContainer("CachedUserErrorCategoryNames");
             
                // For example, errormask 6 is 2|4, so only cb02 and cb03 are checked; a mask of 0
                // clears all 24 boxes.
                cb01.Checked = BitIsSet(BACKUP_ABORTED_ERROR, slaProfileSelected.errormask);
                cb02.Checked = BitIsSet(BACKUP_CONFIGURATION_ERROR, slaProfileSelected.errormask);
                cb03.Checked = BitIsSet(BACKUP_FILE_BUSY_ERROR, slaProfileSelected.errormask);
                cb04.Checked = BitIsSet(BACKUP_FILE_CORRUPT_ERROR, slaProfileSelected.errormask);

                cb05.Checked = BitIsSet(BACKUP_FILE_IO_ERROR, slaProfileSelected.errormask);
                cb06.Checked = BitIsSet(BACKUP_FILE_LOCKED_ERROR, slaProfileSelected.errormask);
                cb07.Checked = BitIsSet(BACKUP_FILE_PERMISSION_ERROR, slaProfileSelected.errormask);
                cb08.Checked = BitIsSet(BACKUP_FILE_VERIFY_ERROR, slaProfileSelected.errormask);
                
                cb09.Checked = BitIsSet(BACKUP_GROUP_ERROR, slaProfileSelected.errormask);
                cb10.Checked = BitIsSet(BACKUP_MEDIA_UNAVAILABLE_ERROR, slaProfileSelected.errormask);
                cb11.Checked = BitIsSet(BACKUP_MEDIA_IO_ERROR, slaProfileSelected.errormask);
                cb12.Checked = BitIsSet(BACKUP_NETWORK_ERROR, slaProfileSelected.errormask);
                
                cb13.Checked = BitIsSet(BACKUP_SOFTWARE_ERROR, slaProfileSelected.errormask);
                cb14.Checked = BitIsSet(BACKUP_TIMEOUT_ERROR, slaProfileSelected.errormask);
                cb15.Checked = BitIsSet(BACKUP_UNKNOWN_ERROR, slaProfileSelected.errormask);
                cb16.Checked = BitIsSet(BACKUP_WINDOW_ERROR, slaProfileSelected.errormask);
                
                cb17.Checked = BitIsSet(BACKUP_X1_ERROR, slaProfileSelected.errormask);
                cb18.Checked = BitIsSet(BACKUP_X2_ERROR, slaProfileSelected.errormask);
                cb19.Checked = BitIsSet(BACKUP_U3_ERROR, slaProfileSelected.errormask);
                cb20.Checked = BitIsSet(BACKUP_U4_ERROR, slaProfileSelected.errormask);
                
                cb21.Checked = BitIsSet(BACKUP_U5_ERROR, slaProfileSelected.errormask);
                cb22.Checked = BitIsSet(BACKUP_U6_ERROR, slaProfileSelected.errormask);
                cb23.Checked = BitIsSet(BACKUP_U7_ERROR, slaProfileSelected.errormask);
                cb24.Checked = BitIsSet(BACKUP_U8_ERROR, slaProfileSelected.errormask);
                
                // The U3 to U8 boxes take their labels from category keys 1 to 6, with the box
                // number appended in parentheses. For example, a name "Tape" at key 1 gives cb19
                // the text "Tape (19)".
                cb19.Text = string.Format("{0} ({1})", cachedUserErrorCategoryNames[1], 19);
                cb20.Text = string.Format("{0} ({1})", cachedUserErrorCategoryNames[2], 20);
                cb21.Text = string.Format("{0} ({1})", cachedUserErrorCategoryNames[3], 21);
                cb22.Text = string.Format("{0} ({1})", cachedUserErrorCategoryNames[4], 22);
                cb23.Text = string.Format("{0} ({1})", cachedUserErrorCategoryNames[5], 23);
                cb24.Text = string.Format("{0} ({1})", cachedUserErrorCategoryNames[6], 24);
                // The box is checked only when the nullable byte has a value other than 0, so null
                // and 0 both leave it clear.
                cbZeroBytes.Checked = (slaProfileSelected.zerobytefullissuccess.HasValue && slaProfileSelected.zerobytefullissuccess != 0);
                // For this fixed GUID all 25 boxes are disabled, so its settings are shown but
                // cannot be changed here.
                if (slaProfileSelected.slaprofile_guid == new Guid("A4339E07-93FE-4B1C-9040-BFDC50666CA9"))
                {
                    this.cb01.Enabled = false;
                    this.cb02.Enabled = false;
                    this.cb03.Enabled = false;
                    this.cb04.Enabled = false;

                    this.cb05.Enabled = false;
                    this.cb06.Enabled = false;
                    this.cb07.Enabled = false;
                    this.cb08.Enabled = false;

                    this.cb09.Enabled = false;
                    this.cb10.Enabled = false;
                    this.cb11.Enabled = false;
                    this.cb12.Enabled = false;

                    this.cb13.Enabled = false;
                    this.cb14.Enabled = false;
                    this.cb15.Enabled = false;
                    this.cb16.Enabled = false;

                    this.cb17.Enabled = false;
                    this.cb18.Enabled = false;
                    this.cb19.Enabled = false;
                    this.cb20.Enabled = false;

                    this.cb21.Enabled = false;
                    this.cb22.Enabled = false;
                    this.cb23.Enabled = false;
                    this.cb24.Enabled = false;

                    this.cbZeroBytes.Enabled = false;
                    
                    
                }
            }
        }


        public override void StoreDataToContainer()
        {
            // Requires the profile cached by the first step under "CachedSLAProfile"; the cast
            // does not allow for a missing entry.
            AppServer.DataContracts.SLAProfile slaProfileSelected = (AppServer.DataContracts.SLAProfile)WizardReference.GetDataFromDataContainer("CachedSLAProfile");
            // The mask is reset to 0 first so bits for unchecked boxes are cleared; OR-ing onto
            // the old mask would keep them. For example, with only cb01 and cb16 checked the
            // result is 1 | 32768 = 32769.
            slaProfileSelected.errormask = 0;
            if (cb01.Checked)
                slaProfileSelected.errormask |= BACKUP_ABORTED_ERROR;
            if (cb02.Checked)
                slaProfileSelected.errormask |= BACKUP_CONFIGURATION_ERROR;
            if (cb03.Checked)
                slaProfileSelected.errormask |= BACKUP_FILE_BUSY_ERROR;
            if (cb04.Checked)
                slaProfileSelected.errormask |= BACKUP_FILE_CORRUPT_ERROR;

            if (cb05.Checked)
                slaProfileSelected.errormask |= BACKUP_FILE_IO_ERROR;
            if (cb06.Checked)
                slaProfileSelected.errormask |= BACKUP_FILE_LOCKED_ERROR;
            if (cb07.Checked)
                slaProfileSelected.errormask |= BACKUP_FILE_PERMISSION_ERROR;
            if (cb08.Checked)
                slaProfileSelected.errormask |= BACKUP_FILE_VERIFY_ERROR;

            if (cb09.Checked)
                slaProfileSelected.errormask |= BACKUP_GROUP_ERROR;
            if (cb10.Checked)
                slaProfileSelected.errormask |= BACKUP_MEDIA_UNAVAILABLE_ERROR;
            if (cb11.Checked)
                slaProfileSelected.errormask |= BACKUP_MEDIA_IO_ERROR;
            if (cb12.Checked)
                slaProfileSelected.errormask |= BACKUP_NETWORK_ERROR;

            if (cb13.Checked)
                slaProfileSelected.errormask |= BACKUP_SOFTWARE_ERROR;
            if (cb14.Checked)
                slaProfileSelected.errormask |= BACKUP_TIMEOUT_ERROR;
            if (cb15.Checked)
                slaProfileSelected.errormask |= BACKUP_UNKNOWN_ERROR;
            if (cb16.Checked)
                slaProfileSelected.errormask |= BACKUP_WINDOW_ERROR;

            if (cb17.Checked)
                slaProfileSelected.errormask |= BACKUP_X1_ERROR;
            if (cb18.Checked)
                slaProfileSelected.errormask |= BACKUP_X2_ERROR;
            if (cb19.Checked)
                slaProfileSelected.errormask |= BACKUP_U3_ERROR;
            if (cb20.Checked)
                slaProfileSelected.errormask |= BACKUP_U4_ERROR;

            if (cb21.Checked)
                slaProfileSelected.errormask |= BACKUP_U5_ERROR;
            if (cb22.Checked)
                slaProfileSelected.errormask |= BACKUP_U6_ERROR;
            if (cb23.Checked)
                slaProfileSelected.errormask |= BACKUP_U7_ERROR;
            if (cb24.Checked)
                slaProfileSelected.errormask |= BACKUP_U8_ERROR;

            // An unchecked box stores null rather than 0; when the step is shown again, either
            // value leaves the box clear.
            if (cbZeroBytes.Checked)
                slaProfileSelected.zerobytefullissuccess = (byte)1;
            else
                slaProfileSelected.zerobytefullissuccess = null;

            // Writing back under the same key lets later steps and the final save see the rebuilt
            // mask.
            WizardReference.SetDataToDataContainer("CachedSLAProfile", slaProfileSelected);
        }

        /// <summary>
        /// True when the two values share any set bit; because AND is symmetric, the argument order
        /// does not matter. Each flag is positive and below bit 31, so "&gt; 0" behaves like "!= 0"
        /// here. For example, BitIsSet(8, 12) gives 8 &amp; 12 = 8, which is true.
        /// </summary>
        private bool BitIsSet(int bitmask, int bitpositionvalue)
        {
            return (bitmask & bitpositionvalue) > 0;
        }
    }
}
