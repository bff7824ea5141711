// Namespaces the files import but take no type from: declared here so their using directives resolve.
namespace AlvaNix.NsCommon { }
namespace AlvaNix.NsData { }
namespace AlvaNix.BrUtils { }
namespace AlvaNix.BrSystem { }
namespace AlvaNix.BrConfiguration { }
namespace AlvaNix.BrReport { }
namespace AlvaNix.BrLegacy { }
namespace AlvaNix.BrCommon { }
namespace AlvaNix.BrBlMgr { }
namespace AlvaNix.Exceptions { }
