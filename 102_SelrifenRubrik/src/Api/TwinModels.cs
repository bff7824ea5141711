// Names that Selrifen.Rubrik.Api (the v1 API) and Selrifen.Rubrik.Api.Internal (the internal API) both declare, for
// the plugin's code outside the two namespaces (which imports both): each name points at the v1 declaration.
//
// Twins (the same JSON shape) whose internal copy sits in a file with other models, so both copies stay in the build;
// the v1 copy is the one the v1 client returns.
global using FilesetSummary = Selrifen.Rubrik.Api.FilesetSummary;
global using FilesetTemplateDetail = Selrifen.Rubrik.Api.FilesetTemplateDetail;
global using HostSummary = Selrifen.Rubrik.Api.HostSummary;
global using MssqlDbSummary = Selrifen.Rubrik.Api.MssqlDbSummary;
global using SlaDomainSummary = Selrifen.Rubrik.Api.SlaDomainSummary;
// Sort orders that differ in meaning (each generator run numbered its own): the callers pass them to v1 client calls.
global using Sort_by7 = Selrifen.Rubrik.Api.Sort_by7;
global using Sort_by8 = Selrifen.Rubrik.Api.Sort_by8;
global using Sort_by12 = Selrifen.Rubrik.Api.Sort_by12;
global using Sort_by13 = Selrifen.Rubrik.Api.Sort_by13;
