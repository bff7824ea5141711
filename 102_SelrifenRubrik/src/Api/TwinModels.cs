// Models that Selrifen.Rubrik.Api (the v1 API) and Selrifen.Rubrik.Api.Internal (the internal API) both declare with
// the same JSON shape, where the internal copy sits in a file with other models and so stays in the build: the
// plugin's code outside the two namespaces reads the v1 copy, the one the v1 client returns.
global using FilesetSummary = Selrifen.Rubrik.Api.FilesetSummary;
global using FilesetTemplateDetail = Selrifen.Rubrik.Api.FilesetTemplateDetail;
global using MssqlDbSummary = Selrifen.Rubrik.Api.MssqlDbSummary;
global using SlaDomainSummary = Selrifen.Rubrik.Api.SlaDomainSummary;
