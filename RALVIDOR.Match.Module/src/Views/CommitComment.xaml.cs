using RALVIDOR.Match.Module.ViewModels;
using System.Windows.Controls;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Modal comment asked for before an edited score is committed.
    /// </summary>
    public partial class CommitComment : UserControl
    {
        public CommitComment(CommitCommentViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
