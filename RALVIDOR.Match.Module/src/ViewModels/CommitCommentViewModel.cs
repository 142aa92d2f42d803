/*
 * Collects a change-tracking comment in a modal dialog and, on save, passes it to the match
 * controller and triggers the commit. A template command can fill Comments with a preset sentence,
 * and each change to Comments re-evaluates whether save is allowed. Save and cancel both end in
 * doClose, which empties the modal region and clears the shell window's modal flag.
 */
using RALVIDOR.Contract.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace RALVIDOR.Match.Module.ViewModels
{
    public class CommitCommentViewModel : BindableBase
    {
        private IMatchController controller;
        private string comments = string.Empty;
        private IRegionManager regionManager;  // Prism Region Manager
        private IMessageBoxService messageBoxService;

        public CommitCommentViewModel(IMatchController controllerParam, IRegionManager regionManagerParam, IMessageBoxService messageBoxServiceParam)
        {
            controller = controllerParam;
            regionManager = regionManagerParam;
            this.messageBoxService = messageBoxServiceParam;

            onDoSave = new DelegateCommand(onSaveComments, canSaveComments);
            onDoCancel = new DelegateCommand(onCancel, canCancel);
            commentTemplate = new DelegateCommand<int?>(OnCommentCommand);
        }

        public ICommand OnSave { get { return this.onDoSave; } }
        public ICommand OnCancel { get { return this.onDoCancel; } }

        public ICommand CommentTemplateCommand { get { return this.commentTemplate; } }

        /// <summary>
        /// Replaces Comments with the template for 1 to 4; null or any other number leaves it
        /// unchanged. Because this goes through the setter, a template, being over ten characters,
        /// enables save at once.
        /// </summary>
        public void OnCommentCommand(int? param)
        {
            if (!param.HasValue)
            {
                return;
            }

            switch (param)
            {
                case 1:
                    Comments = "Head Referee requested changes to (insert detail) because of (insert reason)";
                    break;
                case 2:
                    Comments = "Referee/Scorer mistake required changes to (insert detail)";
                    break;
                case 3:
                    Comments = "Post-match discussion resulted in (insert detail)";
                    break;
                case 4:
                    Comments = "A card was assigned to (insert team/s) due to (insert detail)";
                    break;
            }
        }

        public string Comments
        {
            get { return this.comments; }
            set
            {
                SetProperty(ref this.comments, value);
                // Without this call the save button would keep the enabled state computed for the
                // earlier text.
                this.onDoSave.RaiseCanExecuteChanged();
            }
        }

        #region Commands
        private DelegateCommand onDoSave;
        private DelegateCommand onDoCancel;
        private DelegateCommand<int?> commentTemplate;

        public void onCancel()
        {
            doClose();
        }

        /// <summary>
        /// CommitCommentString is set before OnCommitImp so the commit carries this text, and the
        /// dialog closes only after that call returns; empty text shows a warning and leaves the
        /// dialog open.
        /// </summary>
        public void onSaveComments()
        {
            if (string.IsNullOrEmpty(this.Comments))
            {
                messageBoxService.ShowWarning("Please provide a meaningful comment to SELVIBEX HQ regarding these edits for change tracking accuracy.", MessageBoxButton.OK);
            }
            else
            {
                controller.CommitCommentString = this.Comments;

                controller.OnCommitImp();

                this.doClose();
            }
        }

        public void doClose()
        {
            var activeDialogsRegion = this.regionManager.Regions["MainModalRegion"];
            // Active views are copied to a list because removing views changes ActiveViews during
            // the loop.
            var captureActiveCollection = this.regionManager.Regions["MainModalRegion"].ActiveViews.ToList();

            foreach (var view in captureActiveCollection)
            {
                activeDialogsRegion.Remove(view);
            }

            // The cast throws if the main window does not implement the shell view interface.
            var mainWindow = (RALVIDOR.Infrastructure.IShellView)Application.Current.MainWindow;
            mainWindow.ShowModal = false;
        }

        private bool canSaveComments()
        {
#pragma warning disable CA1820 // Test for empty strings using string length
            // Null Comments makes the comparison false; 10 characters keep save disabled, 11
            // enable it.
            return this.Comments?.Length > 10;
#pragma warning restore CA1820 // Test for empty strings using string length
        }

        private bool canCancel()
        {
            return true;
        }
        #endregion Commands
    }
}
