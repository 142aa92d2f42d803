using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Settings.Module.Interfaces;
using RALVIDOR.Settings.Module.ViewModels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Xunit;

namespace RALVIDOR.Shell.Tests
{
    /// <summary>The settings screen's tabs (RALVIDOR.Settings.Module) on the stored settings.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// The settings controller's field type and primary field address calls, which read and
        /// write the settings service as SettingsController does (its class holds WPF views, which
        /// Mono can't load); the other calls return defaults (no prompt is passed).
        /// </summary>
        private class Controller : RealProxy
        {
            private readonly ISettingsDataService settings;

            public Controller(ISettingsDataService settingsParam) : base(typeof(ISettingsController)) { settings = settingsParam; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = call.MethodName == nameof(ISettingsController.GetFieldTypeConfig) ? settings.FieldType
                    : call.MethodName == nameof(ISettingsController.GetPrimaryFieldConnectionString) ? settings.PrimaryFieldConnectionString
                    : call.MethodName == nameof(ISettingsController.Authorized) ? (object)false : null;
                if (call.MethodName == nameof(ISettingsController.SetFieldTypeConfig)) settings.FieldType = (FieldTypes)call.Args[0];
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The multifield tab opened on a primary field that still holds a primary field address
        /// from an earlier secondary setup: a primary field shows no address.
        /// </summary>
        [Fact]
        public void MultifieldTabShowsNoPrimaryAddressOnAPrimaryField()
        {
            using (var env = new Env("SETMF"))
            {
                var settings = env.Get<ISettingsWithNotifyDataService>();
                settings.PrimaryFieldConnectionString = "10.0.100.5";
                settings.FieldType = FieldTypes.Primary;
                var tab = new MultiFieldConfigViewModel((ISettingsController)new Controller(settings).GetTransparentProxy(), null, NullLogger<MultiFieldConfigViewModel>.Instance);

                tab.TabActivated();

                Assert.Equal(string.Empty, tab.PrimaryFieldConnectionString);
            }
        }
    }
}
