// Registers the compiled view (AspNetCore.Views_ManualScoring_Index) under its site path, as the Razor
// build does for the views it compiles.
[assembly: Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_ManualScoring_Index), "mvc.1.0.view", "/Views/ManualScoring/Index.cshtml")]
