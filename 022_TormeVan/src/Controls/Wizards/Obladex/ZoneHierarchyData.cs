/*
 * Wraps one zone or zone type as a node for a hierarchical data-bound control. It does not store
 * its relatives: GetChildren and GetParent ask the shared ZoneDataSource and wrap each result in a
 * new node. Name produces HTML for display, and ToString returns the raw name.
 */
using System;
using System.Web;
using System.Web.UI;
using AppServer.DataContracts;

namespace TormeVan.Controls.Wizards.Obladex
{
    public class ZoneHierarchyData : IHierarchyData
    {
        protected ZoneDataContractBase _zoneObj;
        protected ZoneDataSource _dataSource;

        public ZoneHierarchyData(ZoneDataContractBase obj, ZoneDataSource dataSource)
        {
            _zoneObj = obj;
            _dataSource = dataSource;
        }

        /// <summary>
        /// Returns the unencoded name, unlike Name.
        /// </summary>
        public override string ToString()
        {
            return _zoneObj.Name;
        }

        public int ID
        {
            get { return _zoneObj.ID; }
        }

        public string Name
        {
            get
            {
                // Encoded before any markup is added, so only the span is live HTML. For example,
                // disabled "A&B" becomes <span class='GrayCheckbox'>A&amp;B</span>.
                var name = HttpUtility.HtmlEncode(_zoneObj.Name);
                if (_dataSource.DisabledZones.ContainsKey(_zoneObj.ID))
                {
                    name = string.Format("<span class='{1}'>{0}</span>", name, ZoneDataSource.GrayedCheckBoxCssClass);
                }
                    
                return name;
            }
        }

        /// <summary>
        /// Comes from the contract itself, not from the children currently loaded in the data
        /// source.
        /// </summary>
        public bool HasChildren
        {
            get
            {
                return _zoneObj.HasChildren;
            }
        }

        public string Path
        {
            get
            {
                return _zoneObj.FqName;
            }
        }

        public object Item
        {
            get
            {
                return _zoneObj;
            }
        }

        /// <summary>
        /// Gives "Zone" or "ZoneType", the same prefixes used in the data source's child index
        /// keys.
        /// </summary>
        public string Type
        {
            get
            {
                return _zoneObj.GetType().Name;
            }
        }

        /// <summary>
        /// Builds a fresh list on every call. It is empty when the data source knows no children.
        /// </summary>
        public IHierarchicalEnumerable GetChildren()
        {
            var ownList = new ZoneHierarchicalEnumerable();
            var children = _dataSource.GetChildren(_zoneObj);
            if (children != null && children.Count > 0)
            {
                foreach (var item in children)
                {
                    ownList.Add(new ZoneHierarchyData(item, _dataSource));
                }
            }
            return ownList;
        }

        /// <summary>
        /// Returns null for a zone type, because the data source gives zone types no parent.
        /// </summary>
        public IHierarchyData GetParent()
        {
            var parent = _dataSource.GetParent(_zoneObj);
            if (parent != null)
            {
                return new ZoneHierarchyData(parent, _dataSource);
            }
            return null;
        }
    }
}
