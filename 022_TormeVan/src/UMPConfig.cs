using System.Xml.Serialization;

namespace TormeVan
{
    // The menu model of the UI (spaces, views and actions), read with XmlSerializer from the UMP XML (appSetting
    // DataLocation, or the application server's GetUIXMLMetadata) and carried between pages as a serialized Action:
    // <UMPConfig><Spaces><Space Name=".." Module=".."><Actions><Action Name=".." ViewName=".." Command=".."><Params>
    // <Param Name=".." Value=".."/></Params></Action></Actions></Space></Spaces><Views><View Name=".."><Actions/><Params/>
    // <Views><View/><ViewRef Name=".." Optional="true"/></Views></View></Views></UMPConfig>

    [XmlRoot("UMPConfig")]
    public class UMPConfig
    {
        [XmlArray("Spaces"), XmlArrayItem("Space")]
        public Space[] Spaces { get; set; }

        [XmlArray("Views"), XmlArrayItem("View")]
        public View[] Views { get; set; }
    }

    public class Space
    {
        public Space()
        {
            Enabled = true;
        }

        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public bool Enabled { get; set; }
        [XmlAttribute] public string Title { get; set; }
        [XmlAttribute] public string Module { get; set; }

        [XmlArray("Actions"), XmlArrayItem("Action")]
        public Action[] Actions { get; set; }
    }

    // Serializable: a list criteria control of a wizard keeps its action in the frame's view state.
    [XmlRoot("Action"), System.Serializable]
    public class Action
    {
        public Action()
        {
            Enabled = true;
        }

        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Title { get; set; }
        [XmlAttribute] public string Command { get; set; }
        [XmlAttribute] public string ViewName { get; set; }
        [XmlAttribute] public bool Enabled { get; set; }
        [XmlAttribute] public string Module { get; set; }
        /// <summary>Button kind (for the toolbar).</summary>
        [XmlAttribute] public string Type { get; set; }
        /// <summary>Comma-separated conditions for the button (e.g. NoClientSelected, AddAlertAllowed).</summary>
        [XmlAttribute] public string Group { get; set; }
        /// <summary>"shared" or the product the action belongs to.</summary>
        [XmlAttribute] public string Category { get; set; }
        /// <summary>Comma-separated products the action is shown for.</summary>
        [XmlAttribute] public string Product { get; set; }
        /// <summary>The role the action needs ("Protected": never given away by report security).</summary>
        [XmlAttribute] public string Role { get; set; }
        [XmlAttribute] public string MenuGroup { get; set; }
        [XmlAttribute] public string MenuGroupImageName { get; set; }
        [XmlAttribute] public string ImageNameNewDesign { get; set; }
        [XmlAttribute] public string TabLabel { get; set; }
        /// <summary>The parameters are translated into the view's parameters when the view loads.</summary>
        [XmlAttribute] public bool TranslateParams { get; set; }
        [XmlAttribute] public string Description { get; set; }
        [XmlAttribute] public string Tag { get; set; }
        /// <summary>What the view must hold before the action applies (e.g. "DateRequired"); none when absent.</summary>
        [XmlAttribute] public string NoContextM { get; set; }
        [XmlIgnore] public bool NoContextMSpecified { get { return NoContextM != null; } }

        [XmlArray("Params"), XmlArrayItem("Param")]
        public Param[] Params { get; set; }
    }

    public class View
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Title { get; set; }
        /// <summary>The control the view factory builds for the view (a FactoryList name in ~/XML/Common.xml).</summary>
        [XmlAttribute] public string Control { get; set; }
        /// <summary>The view whose data this view shows.</summary>
        [XmlAttribute] public string DataDonor { get; set; }
        /// <summary>Size on a dashboard: above 1 takes the full width (height), otherwise a half.</summary>
        [XmlAttribute] public int PreferedWidth { get; set; }
        [XmlAttribute] public int PreferedHeight { get; set; }
        [XmlAttribute] public string Module { get; set; }

        [XmlArray("Actions"), XmlArrayItem("Action")]
        public Action[] Actions { get; set; }

        [XmlArray("Params"), XmlArrayItem("Param")]
        public Param[] Params { get; set; }

        /// <summary>The view's children: nested views, and references to views declared elsewhere (wizard steps).</summary>
        [XmlElement("Views")]
        public ViewViews Views { get; set; }
    }

    public class ViewViews
    {
        [XmlElement("View")]
        public View[] View { get; set; }

        [XmlElement("ViewRef")]
        public ViewRef[] ViewRef { get; set; }
    }

    public class ViewRef
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Title { get; set; }
        /// <summary>The view referred to.</summary>
        [XmlAttribute] public string ViewName { get; set; }
        [XmlAttribute] public bool Optional { get; set; }
        [XmlAttribute] public string Module { get; set; }
    }

    [System.Serializable]
    public class Param
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Value { get; set; }
        /// <summary>The view field the parameter's value is taken from.</summary>
        [XmlAttribute] public string ViewField { get; set; }
    }
}
