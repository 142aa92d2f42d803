/*
 * Holds the display state for an audience background view and reports each change through
 * BindableBase's property-changed notification, so bound WPF elements refresh when a setter stores
 * a new value. Four Visibility properties switch the background image, game logo, text message and
 * logo-with-event-name areas on or off, and two strings carry the event description and message
 * text. The three logo properties take a bare image file name and store it joined to a WPF pack
 * URI prefix, so the getter returns a full resource URI, not what was assigned.
 */
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Prism.Mvvm;
using System.Reflection;
using System.Xml.Serialization;
using System.Windows;
using Prism.Ioc;

namespace RALVIDOR.Audience.Module.ViewModels
{
    internal class AudienceBackgroundViewModel : BindableBase
    {
        private string SELVIBEXLogoPath = "pack://application:,,,/RALVIDOR.Infrastructure;component/Images/";
        private string gameLogoPath = "pack://application:,,,/RALVIDOR.GameSpecific.S2022;component/Images/Logos/";

        private string eventDescription;
        private string textMessage;
        /// <summary>
        /// Unset Visibility fields hold the enum's zero value, Visible, so every area shows until a
        /// setter changes it.
        /// </summary>
        private Visibility imageBackgroundVisibility;
        private Visibility imageGameLogoVisibility;
        private Visibility textMessageVisibility;
        private Visibility logoAndEventNameVisibility;
        private string _selvibexLogoReverse;
        private string gameLogo;
        private string gameLogoStacked;

        public AudienceBackgroundViewModel()
        {
        }

        internal void PrepareToActivate()
        {
        }
        public string EventDescription
        {
            get => eventDescription;
            set => SetProperty(ref eventDescription, value);
        }
        public string TextMessage
        {
            get => textMessage;
            set => SetProperty(ref textMessage, value);
        }
        public Visibility ImageBackgroundVisibility
        {
            get => imageBackgroundVisibility;
            set => SetProperty(ref imageBackgroundVisibility, value);
        }
        public Visibility ImageGameLogoVisibility
        {
            get => imageGameLogoVisibility;
            set => SetProperty(ref imageGameLogoVisibility, value);
        }
        public Visibility TextMessageVisibility
        {
            get => textMessageVisibility;
            set => SetProperty(ref textMessageVisibility, value);
        }
        public Visibility LogoAndEventNameVisibility
        {
            get => logoAndEventNameVisibility;
            set => SetProperty(ref logoAndEventNameVisibility, value);
        }

        public string SELVIBEXLogoReverse
        {
            get => _selvibexLogoReverse;
            // SetProperty compares the already prefixed path, so assigning the same file name
            // twice, e.g. "a.png", raises no second notification.
            set => SetProperty(ref _selvibexLogoReverse, this.SELVIBEXLogoPath + value);
        }
        public string GameLogo
        {
            get => gameLogo;
            set => SetProperty(ref gameLogo, this.gameLogoPath + value);
        }
        public string GameLogoStacked
        {
            get => gameLogoStacked;
            set => SetProperty(ref gameLogoStacked, this.gameLogoPath + value);
        }
    }
}
