/*
 * Backs the multifield settings tab, where this field's type is chosen and, for a field that is
 * not primary, the primary field's connection string is shown. Setting Multifield_ThisFieldsType
 * writes the type to the settings controller at once and clears or reloads the connection string
 * to match. Both setters re-evaluate the test command, which is disabled for a primary field.
 * TabActivated loads the stored values and then locks the type selector.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Settings.Module.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;


namespace RALVIDOR.Settings.Module.ViewModels
{
    public class MultiFieldConfigViewModel : BindableBase
    {
        public MultiFieldConfigViewModel(
            ISettingsController controllerParam,
            IMessageBoxService messageBoxParam,
            ILogger<MultiFieldConfigViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.messageBox = messageBoxParam;
            this.logger = loggerParam;

            // The command must exist before any property is set, because both setters call
            // RaiseCanExecuteChanged on it.
            this.onTestConnection = new DelegateCommand(onTestConnectionButton, CanTestConnection);
            }

        public void TabActivated()
        {
            
            FieldTypeSelectionEnabled = controller.Authorized(false);

            // Assigned before the type, so the type setter has the last word: it clears the string
            // for a primary field and shows the stored one otherwise.
            this.PrimaryFieldConnectionString = controller.GetPrimaryFieldConnectionString();
            // Loading through the setter also writes the loaded type straight back through
            // SetFieldTypeConfig.
            this.Multifield_ThisFieldsType = controller.GetFieldTypeConfig();

            this.onTestConnection.RaiseCanExecuteChanged();

            // used to avoid someone sitting on the multifield page all weekend and changing configs at the event
            FieldTypeSelectionEnabled = false;

        }
        private FieldTypes multifield_ThisFieldsType;
        private bool fieldTypeSelectionEnabled;
        private string primaryFieldConnectionString;
        private bool primaryFieldConnectionString_Enabled;

        private ISettingsController controller;
        private IMessageBoxService messageBox;
        private ILogger logger;
        private DelegateCommand onTestConnection;

        #region DataBoundProperties
        public bool FieldTypeSelectionEnabled
        {
            get
            {
                return this.fieldTypeSelectionEnabled;
            }
            set
            {
                this.SetProperty(ref this.fieldTypeSelectionEnabled, value);
            }
        }

        public string PrimaryFieldConnectionString
        {
            get
            {
                return this.primaryFieldConnectionString;
            }
            set
            {
                this.SetProperty(ref this.primaryFieldConnectionString, value);

                this.onTestConnection.RaiseCanExecuteChanged();

            }
        }

        public bool PrimaryFieldConnectionString_Enabled
        {
            get
            {
                return this.primaryFieldConnectionString_Enabled;
            }
            set
            {
                this.SetProperty(ref this.primaryFieldConnectionString_Enabled, value);
            }
        }

        public FieldTypes Multifield_ThisFieldsType
        {
            get
            {
                return this.multifield_ThisFieldsType;
            }

            set
            {
                this.SetProperty(ref this.multifield_ThisFieldsType, value);
                // The type is persisted on every assignment, even when the value is unchanged and
                // SetProperty raises no notification.
                controller.SetFieldTypeConfig(value);

                // A primary field has no primary to connect to, so its connection string is
                // blanked; any other type shows the stored string.
                if (value == FieldTypes.Primary)
                {
                    PrimaryFieldConnectionString = string.Empty;
                } else
                {
                    PrimaryFieldConnectionString = controller.GetPrimaryFieldConnectionString();
                }
                
                this.onTestConnection.RaiseCanExecuteChanged();
            }
        }

        public ObservableCollection<FieldTypes> PossibleFieldTypes
        {
            get 
            {
                // Each read builds a new collection holding every FieldTypes value, so a binding
                // that re-reads it gets a fresh instance.
                ObservableCollection<FieldTypes> possibleFieldTypes = new ObservableCollection<FieldTypes>();
                foreach (FieldTypes type in Enum.GetValues(typeof(FieldTypes)))
                {
                    possibleFieldTypes.Add(type);
                }
                return possibleFieldTypes; 
            }
        }

        public ICommand OnTestConnectionButton
        {
            get { return this.onTestConnection; }
        }

        public void onTestConnectionButton()
        {
            try
            {
                // The check asks the controller about the current event and does not read
                // PrimaryFieldConnectionString. A multifield event named Finals produces "The
                // primary field has the Finals multifield event selected".
                if (controller.EventHasMultipleFields())
                {
                    messageBox.ShowMessage("Multifield Configuration", "The primary field has the " + controller.CurrentlyActiveEventName() + " multifield event selected", MessageBoxButton.OK);
                } else
                {
                    messageBox.ShowMessage("Multifield Configuration", "The primary field does not have a multifield event selected", MessageBoxButton.OK);
                }
                
            }
            catch (Exception ex)
            {
                // Any exception from the controller is shown in a dialog with the same title and
                // its message, and is not passed on to the command.
                messageBox.ShowMessage("Multifield Configuration", "Exception when attempting to connect to the primary field: " + ex.Message, MessageBoxButton.OK);
            }
        }

        private bool CanTestConnection()
        {
            // Only Primary disables the test command; every other field type enables it.
            if (this.Multifield_ThisFieldsType == FieldTypes.Primary)
            {
                return false;
            } else
            {
                return true;
            }
        }
        #endregion
    }
}
