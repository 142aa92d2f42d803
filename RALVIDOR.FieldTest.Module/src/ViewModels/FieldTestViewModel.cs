/*
 * Backs the field test view. It listens for the hub's "PLC_IO_STATUS_Changed" message, copies five
 * RefComm bits into bindable booleans, and offers commands that ask the controller to refresh
 * hardware status. The hub subscription is made in the constructor, and its handle is kept so
 * Dispose can remove it. Hub callbacks are posted to the WPF dispatcher before any bound property
 * is touched. The hardware flags, FieldWarnings and AnyWarnings are exposed for binding, but this
 * class only creates the empty warnings collection.
 */
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace RALVIDOR.FieldTest.Module.ViewModels;

public class FieldTestViewModel : BindableBase, IDisposable
{
    public ICommand OnFieldHardwareStatusRefresh { get; private set; }
    public ICommand OnFieldHardwareStatusOpened { get; private set; }	

    private bool FieldHardwareStatus_SmartRouter;
    private bool FieldHardwareStatus_Router;
    private bool FieldHardwareStatus_Switch;
    private bool FieldHardwareStatus_AP;
    private bool FieldHardwareStatus_PLC;
    private bool FieldHardwareStatus_ArenaStack;
    private bool FieldHardwareStatus_Blue_Stratix;
    private bool FieldHardwareStatus_Blue_ArmorBlock;
    private bool FieldHardwareStatus_Red_Stratix;
    private bool FieldHardwareStatus_Red_ArmorBlock;
    private bool FieldHardwareStatus_Spare_Stratix;
    private bool FieldHardwareStatus_Spare_ArmorBlock;

    private ISettingsDataService settingsDataService;
    private IInfrastructureHubClient hubClient;
    private ILifetimeScope parentScope;
    private ILogger logger;

    private IFieldTestController controller;

	/// <summary>
	/// The subscription handle returned by Hub.On. It is non-null only while the handler is
	/// registered, and disposing it removes the handler.
	/// </summary>
	private IDisposable PLC_IO_STATUS_ChangedHandler = null;

	public FieldTestViewModel(
       IFieldTestController controllerParam,
       ISettingsWithNotifyDataService eventManagerParam,
            IInfrastructureHubClient hubClientParam,
            IMessageBoxService messageBoxParam,
       ILifetimeScope parentScopeParam,
       ILogger<FieldTestViewModel> loggerParam)
    {
        controller = controllerParam;
        settingsDataService = eventManagerParam;
        FieldWarnings = new ObservableCollection<FieldWarning>();
        hubClient = hubClientParam;
        parentScope = parentScopeParam;
        logger = loggerParam;

        // Because registration happens here, status messages can arrive as soon as the object is
        // built. They are queued to the dispatcher rather than handled inline.
        HubClientRegisterHandlers();

        OnFieldHardwareStatusRefresh = new DelegateCommand(FieldHardwareStatusRefresh, canExecuteReadiness);
        // DelegateCommand takes an Action, so this lambda starts FieldHardwareStatusOpened without
        // handing its Task back to the command's caller.
        OnFieldHardwareStatusOpened = new DelegateCommand(async () => await FieldHardwareStatusOpened());

    }

    private void HubClientDisposeHandlers()
    {
		// The null check and the reset make this safe to call twice: a second Dispose does
		// nothing.
		if (PLC_IO_STATUS_ChangedHandler != null)
		{
			PLC_IO_STATUS_ChangedHandler.Dispose();
			PLC_IO_STATUS_ChangedHandler = null;
		}
    }

	private void HubClientRegisterHandlers()
    {
		
        // InvokeAsync moves each update onto the UI thread. Hub callbacks may arrive on other
        // threads, and the properties they set raise PropertyChanged for bound controls.
        PLC_IO_STATUS_ChangedHandler = hubClient.Hub.On<PLCIOStatusChangedData>("PLC_IO_STATUS_Changed", (data) => Application.Current.Dispatcher.InvokeAsync(() => OnPLCIOStatusChanged(data)));
	}

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The finalizer passes false, and Dispose(false) releases nothing, because the only resource
    /// held is the managed subscription.
    /// </summary>
    ~FieldTestViewModel()
    {
        Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Dispose managed resources
            HubClientDisposeHandlers();
        }

    }


    /**
     * Hardware Status
     */

    public async void FieldHardwareStatusRefresh()
    {
        // async void: the status returned by HardwareStatusRefresh is discarded, and the button's
        // caller cannot await completion.
        await controller.HardwareStatusRefresh();
    }

    public async Task FieldHardwareStatusOpened()
    {
        // Waits 250 ms after the view's Loaded event before asking the controller for hardware
        // status.
        await Task.Delay(250);
        var status = await controller.HardwareStatusRefresh();
		if (status.FieldPLC == false)
            return;
    }

    /// <summary>
    /// Each Ref_Comm_* flag mirrors one RefComm bit of the PLC IO status and is written only by
    /// OnPLCIOStatusChanged.
    /// </summary>
    private bool ref_comm_hr;

    public bool Ref_Comm_HR { get => ref_comm_hr; set => SetProperty(ref ref_comm_hr, value); }

    private bool ref_comm_bs;

    public bool Ref_Comm_BS { get => ref_comm_bs; set => SetProperty(ref ref_comm_bs, value); }

    private bool ref_comm_bf;

    public bool Ref_Comm_BF { get => ref_comm_bf; set => SetProperty(ref ref_comm_bf, value); }

    private bool ref_comm_rf;

    public bool Ref_Comm_RF { get => ref_comm_rf; set => SetProperty(ref ref_comm_rf, value); }

    private bool ref_comm_rs;

    public bool Ref_Comm_RS { get => ref_comm_rs; set => SetProperty(ref ref_comm_rs, value); }

	private void OnPLCIOStatusChanged(PLCIOStatusChangedData statusChanged)
	{
        try
        {
            // IOStatusChanged marks which bits changed, and IOStatusValue holds their current
            // values; a flag is updated only when its bit is marked. For example, suppose Changed
            // has RefCommBF and RefCommHR set and Value has only RefCommBF set. Then Ref_Comm_BF
            // becomes true, Ref_Comm_HR becomes false, and the other three flags keep their
            // previous values.
            if (( statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommBF) > 0)
            {
                Ref_Comm_BF = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommBF) > 0;
            }

            if ((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommBS) > 0)
            {
                Ref_Comm_BS = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommBS) > 0;
            }

            if ((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommHR) > 0)
            {
                Ref_Comm_HR = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommHR) > 0;
            }

            if ((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommRF) > 0)
            {
                Ref_Comm_RF = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommRF) > 0;
            }

            if ((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommRS) > 0)
            {
                Ref_Comm_RS = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommRS) > 0;
            }
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error processing PLCIOStatusChanged");
        }
	}


	/// <summary>
	/// The Blue, Red and Spare SCC properties are backed by the *_Stratix fields, and the IO
	/// properties by the *_ArmorBlock fields.
	/// </summary>
	public bool Hardware_Field_SmartRouter { get => FieldHardwareStatus_SmartRouter; set => SetProperty(ref FieldHardwareStatus_SmartRouter, value); }
    public bool Hardware_Field_Router { get => FieldHardwareStatus_Router; set => SetProperty(ref FieldHardwareStatus_Router, value); }
    public bool Hardware_Field_Switch { get => FieldHardwareStatus_Switch; set => SetProperty(ref FieldHardwareStatus_Switch, value); }
    public bool Hardware_Field_AP { get => FieldHardwareStatus_AP; set => SetProperty(ref FieldHardwareStatus_AP, value); }
    public bool Hardware_Field_PLC { get => FieldHardwareStatus_PLC; set => SetProperty(ref FieldHardwareStatus_PLC, value); }
    public bool Hardware_Field_ArenaStack { get => FieldHardwareStatus_ArenaStack; set => SetProperty(ref FieldHardwareStatus_ArenaStack, value); }
    public bool Hardware_Blue_SCC { get => FieldHardwareStatus_Blue_Stratix; set => SetProperty(ref FieldHardwareStatus_Blue_Stratix, value); }
    public bool Hardware_Blue_IO { get => FieldHardwareStatus_Blue_ArmorBlock; set => SetProperty(ref FieldHardwareStatus_Blue_ArmorBlock, value); }
    public bool Hardware_Red_SCC { get => FieldHardwareStatus_Red_Stratix; set => SetProperty(ref FieldHardwareStatus_Red_Stratix, value); }
    public bool Hardware_Red_IO { get => FieldHardwareStatus_Red_ArmorBlock; set => SetProperty(ref FieldHardwareStatus_Red_ArmorBlock, value); }
    public bool Hardware_Spare_SCC { get => FieldHardwareStatus_Spare_Stratix; set => SetProperty(ref FieldHardwareStatus_Spare_Stratix, value); }
    public bool Hardware_Spare_IO { get => FieldHardwareStatus_Spare_ArmorBlock; set => SetProperty(ref FieldHardwareStatus_Spare_ArmorBlock, value); }


    /// <summary>
    /// This is a plain auto-property, so assigning a new collection raises no change notification.
    /// The view keeps the instance created in the constructor unless it is re-bound.
    /// </summary>
    public ObservableCollection<FieldWarning> FieldWarnings { get; set; }

    private bool anyWarnings;
    public bool AnyWarnings { get => anyWarnings; set => SetProperty(ref anyWarnings, value); }



    /// <summary>
    /// Always returns true, so the refresh command is never disabled.
    /// </summary>
    private bool canExecuteReadiness()
    {
        return true;
    }
}
