using System.Web;

namespace TormeVan.Factories
{
    /// <summary>
    /// Process-wide holder for the view factory, which must be assigned before use.
    /// </summary>
    public class SelrifenFactoriesHolder
    {
        static SelrifenFactoriesHolder _objHolder;

        /// <summary>
        /// View Factory
        /// </summary>
        SelrifenViewFactory _objViewFactory;

        /// <summary>
        /// Private Constructor 
        /// </summary>
        private SelrifenFactoriesHolder() { }

        /// <summary>
        /// Retives Selrifen Factories Holder
        /// </summary>
        public static SelrifenFactoriesHolder Holder
        {
            get
            {
                // Lazy creation with no lock; concurrent first calls can create separate
                // instances, and one of them is kept.
                if (_objHolder == null)
                {
                    _objHolder = new SelrifenFactoriesHolder();
                }

                return _objHolder;
            }
        
        }
	    
        /// <summary>
        /// Retrieves View Factory
        /// </summary>
        public SelrifenViewFactory ViewFactory
        {
            // Returns null until a factory has been assigned.
            get { return _objViewFactory; }
            set { _objViewFactory = value; }
        }
	    
    }
}
