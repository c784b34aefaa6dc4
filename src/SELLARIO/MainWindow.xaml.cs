/*
 * Hands the window and its event text box to EventReader before starting its listener, then opens
 * the command connection and shows the reply to the "1\n" request in versionField.
 */
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;

namespace SELLARIO
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            EventReader.setEventDisplay(eventDisplay);
            EventReader.setMainUI(this);
            // Both setters must run first, because the reader thread uses mainUI and eventDisplay
            // as soon as data arrives.
            EventReader.readEvent();
            
            commandWriter.initCommandWriter();
            // Blocks the constructor until the server replies.
            var version = commandWriter.sendMessage("1\n");
            if( version != null )
                versionField.Text = version;

        }
    }
}
