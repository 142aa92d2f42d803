using RALVIDOR.About.Module.ViewModels;
using System.Windows.Controls;

namespace RALVIDOR.About.Module.Views
{
   public partial class About : UserControl
   {
      /// <summary>
      /// DataContext is set before InitializeComponent so bindings resolve against the view model
      /// from the start.
      /// </summary>
      public About(AboutViewModel vm)
      {
         this.DataContext = vm;

         InitializeComponent();
      }
   }
}
