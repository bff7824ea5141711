using System;
using System.Collections.Generic;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Common.SessionHelper
{
    /// <summary>
    /// Serializable so it can be kept in out-of-process session state.
    /// </summary>
    [Serializable]
    public class SLAImpactsContainer : CachedItemsContainer
    {
        /// <summary>
        /// Null until assigned; readers must check it.
        /// </summary>
        public List<String> SLAImpacts;

        //Whether to show all messages that contain a cell click impacts or only show this kind of messages when the cell is clicked 
        public Boolean AlwaysShowSLAImpacts = true;
    }
}
