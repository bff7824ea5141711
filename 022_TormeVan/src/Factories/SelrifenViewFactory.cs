using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TormeVan.Factories
{
  public class SelrifenViewFactory : SelrifenBaseFactory<Control, PlaceHolder>
  {
        /// <summary>
        /// Builds the view control named by the view's Control key. A null view throws. An empty
        /// Control returns null without loading anything. A Control that resolves to no loadable
        /// SelrifenBaseViewControl throws ViewCreationFailed.
        /// </summary>
        public override Control CreateInstance(Page page, View view)
        {
            if (view == null)
            {
                throw new Exception(Resources.Exceptions.ViewIsNotAllowed);
            }

            Base.SelrifenBaseViewControl retVal = null;

            if (!String.IsNullOrEmpty(view.Control))
            {
              String viewControlName = GetValue(view.Control);

              // An unmapped Control key falls back to the customizable dashboard control rather
              // than failing.
              if (String.IsNullOrEmpty(viewControlName))
              {
                viewControlName = GetValue("CustomizableDashboardControl");
              }

              if (!String.IsNullOrEmpty(viewControlName))
              {
                // The cast yields null when the loaded control is not a SelrifenBaseViewControl,
                // which leads to the throw below.
                retVal = page.LoadControl(viewControlName) as Base.SelrifenBaseViewControl;
                if (retVal != null)
                {
                  retVal.SetViewName(view.Name);
                  retVal.SetViewTitle(view.Title);
                  retVal.LoadViewParams(view.Params);
                  retVal.SetDataDonor(view.DataDonor);
                }
                }

                if (retVal == null)
                {
                    throw new Exception(String.Format(Resources.Exceptions.ViewCreationFailed, view.Control));
                }

            }

            return retVal;
        }
  }
}
