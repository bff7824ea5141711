using System.Xml;

namespace TormeVan
{
    /// <summary>
    /// Builds the event parameter of one &lt;Row&gt; of an action's XML parameters (SelrifenUI.ParseActionParams).
    /// </summary>
    public delegate SelrifenEventParam SelrifenEventParamCreator(XmlNode node);
}
