/*
 * Builds a two-level DataSet of user error categories and their error-code mappings from the
 * service and binds it to a repeater during init. Category rows come from GetUserErrorCategories.
 * Mapping rows come from GetUserErrorMappings and are labelled with product display names from
 * GetBackupProductList. A nested relation links each mapping row to its category, and the markup
 * uses GetChildRelation to fetch a category's rows.
 */
using TormeVan.CommonUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TormeVan.Controls
{
  public partial class ErrorMappingList : UserControl
  {
    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);

      // The data is fetched and bound on each init, so every request calls the service.
      UserErrorCategoriesContainer.DataSource = LoadErrorMappings();
      UserErrorCategoriesContainer.DataBind();
    }

    protected DataView GetChildRelation(Object dataItem, String relation)
    {
      DataRowView row = dataItem as DataRowView;
      // Returns null when the item is not a DataRowView.
      return row != null ? row.CreateChildView(relation) : null;
    }

    /// <summary>
    /// Load error mappings to dataset
    /// </summary>
    public DataSet LoadErrorMappings()
    {
      Dictionary<int, string> productIdToProductNameMap = new Dictionary<int, string>();
      foreach (var bProduct in ClientExecutorHolder.Holder.Client.GetBackupProductList())
      {
        // A later entry with the same ProductId overwrites the earlier name.
        productIdToProductNameMap[bProduct.ProductId] = bProduct.DisplayName;
      }

      Dictionary<int, int> errorMappingCategoryToErrorMappinCount = new Dictionary<int, int>();
      DataSet ds = new DataSet();

      DataTable category = ds.Tables.Add("UserCategories");
      category.Columns.Add("category_name", typeof(string));
      DataColumn id_cat = category.Columns.Add("id", typeof(Int32));

      DataTable errorMapping = ds.Tables.Add("ErrorMappings");
      // This id column holds the owning category's id, not a mapping id; it is the child side of
      // the relation.
      DataColumn error_mapping_id = errorMapping.Columns.Add("id", typeof(Int32));
      errorMapping.Columns.Add("error_code", typeof(string));
      errorMapping.Columns.Add("product_name", typeof(string));

      ds.Relations.Add("Category_ErrorMapping", id_cat, error_mapping_id).Nested = true;
      var categories = ClientExecutorHolder.Holder.Client.GetUserErrorCategories();
      foreach (var cat in categories)
      {
        category.Rows.Add(cat.Value, cat.Key);
        errorMappingCategoryToErrorMappinCount[cat.Key] = 0;
      }

      var mappings = ClientExecutorHolder.Holder.Client.GetUserErrorMappings();
      foreach (var mapping in mappings.Keys)
      {
        foreach (var errorcode in mappings[mapping])
        {
          // Codes for products missing from the product list are dropped and not counted.
          if (productIdToProductNameMap.ContainsKey(errorcode.Key))
          {
            errorMapping.Rows.Add(mapping, errorcode.Value, productIdToProductNameMap[errorcode.Key]);
            errorMappingCategoryToErrorMappinCount[mapping]++;
          }
        }
      }

      foreach (var cat in errorMappingCategoryToErrorMappinCount.Keys)
      {
        if (errorMappingCategoryToErrorMappinCount[cat] == 0)
        {
          // A category with no kept mapping gets one placeholder row with "None" in both columns,
          // so every category shows at least one child row.
          errorMapping.Rows.Add(cat, "None", "None");
        }
      }

      return ds;
    }
  }
}
