/*
 * Describes one step of a list criteria wizard: its name, title, qualifier, control, and parent
 * and child dependency names. It also forms a key from the constructor prefix and the name, and
 * builds a view reference for the step.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TormeVan.Controls.CriteriaControls
{
    public class ListWizardStep
    {
        protected string currentPrefix;

        public string Name { get; set; }
        public string Title { get; set; }
        public string Qualifier { get; set; }
        public ListCriteriaControl Control { get; set; }

        public List<string> ParentDependencies { get; set; }
        public List<string> ChildDependencies { get; set; }
        public string Key
        {
            get
            {
                return currentPrefix + Name;
            }
        }

        public ListWizardStep(string prefix)
        {
            currentPrefix = prefix;
            // Both dependency lists start empty, never null.
            ParentDependencies = new List<string>();
            ChildDependencies = new List<string>();
        }
        public ViewRef CreateViewRef()
        {
            // Each step maps to an optional view named "ListCriteriaStep", with the step name plus
            // "Step" as the reference's own name.
            ViewRef result = new ViewRef
            {
                Name = Name + "Step",
                Title = Title,
                ViewName = "ListCriteriaStep",
                Optional = true
            };

            return result;
        }
    }
}
