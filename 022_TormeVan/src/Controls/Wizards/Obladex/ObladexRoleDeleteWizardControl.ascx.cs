/*
 * Lists the roles chosen for deletion and deletes them through the client when the wizard stores
 * its data. Names come from the wizard's parameter sets and are shown HTML-encoded, while ids come
 * from GetIdsFromParameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using TormeVan.Base;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexRoleDeleteWizardControl : SelrifenBaseWizardStepPageControl
    {
        private Dictionary<int, string> _selectedRoles;
        private List<int> _selectedRoleIds;

        /// <summary>
        /// Keeps only ids that parse as integers: "3", "", "8" gives [3, 8].
        /// </summary>
        private List<int> ReadSelectedRoleIds()
        {
            var ids = new List<int>();
            foreach (var id in GetIdsFromParameters("role_id"))
            {
                var roleId = 0;
                if (Int32.TryParse(id, out roleId))
                {
                    ids.Add(roleId);
                }
            }
            return ids;
        }

        /// <summary>
        /// Int32.Parse throws on a missing or non-numeric role id, and Add throws ArgumentException
        /// on a repeated id.
        /// </summary>
        private Dictionary<int, string> GetSelectedRoles()
        {
            var result = new Dictionary<int, string>();
            if (WizardReference.Parameters == null) return result;
            var roleParams = WizardReference.Parameters;
            if (roleParams == null) return result;

            foreach (var roleParam in roleParams)
            {
                var roleId = Int32.Parse(roleParam.Parameters["role_id"]);
                var roleName = roleParam.Parameters["RoleName"];
                result.Add(roleId, roleName);
            }
            return result;
        }

        protected override void OnStepActivated()
        {
            if (!IsFirstActivation)
            {
                return;
            }

            _selectedRoles = GetSelectedRoles();
            _selectedRoleIds = new List<int>();
            foreach (var id in GetIdsFromParameters("role_id"))
            {
                var roleId = 0;
                if (Int32.TryParse(id, out roleId))
                {
                    _selectedRoleIds.Add(roleId);
                }
            }

            // Encoding each name before appending <br> keeps markup in role names from being
            // rendered.
            var sb = new StringBuilder();
            foreach (var roleKvp in _selectedRoles)
            {
                sb.Append(HttpUtility.HtmlEncode(roleKvp.Value) + "<br>");
            }
            lblSelectedRoles.Text = sb.ToString();
        }

        public override void StoreDataToContainer()
        {
            // Instance fields are not kept between requests, and OnStepActivated fills them only
            // on first activation, so a store on a later request reads the ids again.
            if (_selectedRoleIds == null)
            {
                _selectedRoleIds = ReadSelectedRoleIds();
            }
            ClientExecutorHolder.Holder.Client.DeleteZRole(_selectedRoleIds.ToArray());
        }
    }
}
