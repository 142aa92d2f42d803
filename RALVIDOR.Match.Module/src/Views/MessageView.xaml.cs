#region Header

#endregion

#region Using Directives

using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Match.Module.Controllers;

#endregion

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// The view of the message for client viewing
    /// </summary>
    public partial class MessageView : UserControl, IMessageView
    {
        private IMessageController _controller;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageView"/> class.
        /// </summary>
        public MessageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        public IMessageController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // The raw text box contents are sent as they stand, including empty text and line
            // breaks, since the box accepts returns.
            Controller.SendMessage(txtMessage.Text);
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Clearing goes through the controller only; the text typed in the box stays unless
            // the controller resets Message.
            Controller.ClearMessage();
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            // Reads and writes the same text box the Send button uses, so whatever the controller
            // sets here is what the next Send transmits.
            get
            {
                return txtMessage.Text;
            }
            set
            {
                txtMessage.Text = value;
            }
        }
    }
}
