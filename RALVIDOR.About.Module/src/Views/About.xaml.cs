/*
 * Code-behind that sets the injected view model as DataContext and loads its RTF license into
 * LicenseBox.
 */
using RALVIDOR.About.Module.ViewModels;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace RALVIDOR.About.Module.Views
{
   public partial class About : UserControl
   {
      public About(AboutViewModel vm)
      {
         this.DataContext = vm;

         InitializeComponent();

         // The range spans the whole document, so loading replaces all its content with the parsed
         // RTF.
         new TextRange(LicenseBox.Document.ContentStart, LicenseBox.Document.ContentEnd).Load(new MemoryStream(Encoding.UTF8.GetBytes(vm.LicenseText)), DataFormats.Rtf);
      }
   }
}
