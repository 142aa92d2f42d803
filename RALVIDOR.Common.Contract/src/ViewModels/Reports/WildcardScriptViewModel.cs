/*
 * Report row holding one block of script text for wildcards.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class WildcardScriptViewModel
    {
        public string Script { get; set; } 
    }
}
