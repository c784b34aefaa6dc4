/*
 * Shows text pushed from a local TCP port in a UI text box. readEvent starts a background thread
 * that connects, reads ASCII chunks and hands each one to the window's dispatcher to append.
 * setMainUI and setEventDisplay must be called first. The loop ends when the server closes the
 * connection or a read throws, and the socket is then closed.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

public static class EventReader
{
    public static Window mainUI;
    public static TextBox eventDisplay;

    public static void setMainUI(Window mainWindow)
    {
        mainUI = mainWindow;
    }
    public static void setEventDisplay(TextBox aTextBox)
    {
        eventDisplay = aTextBox;
    }
    public static void readEvent()
    {
        // IsBackground lets the process exit while this thread is blocked in Read.
        new Thread(readData) { IsBackground = true }.Start();
    }

    public static void readData()
    {
        TcpClient client = new TcpClient("127.0.0.1", 31286 );
        NetworkStream eventStream = client.GetStream();
        try
        {
            while (client != null)
            {
                Byte[] data = new Byte[1024];
                Int32 bytes = eventStream.Read(data, 0, data.Length);
                // A zero-byte read means the server closed its side.
                if (bytes == 0)
                    break;
                // Chunks are appended as they arrive, with no framing, so one message may be split
                // across reads.
                String responseData = System.Text.Encoding.ASCII.GetString(data, 0, bytes);
                // TextBox may only be touched on its owning thread, and Invoke waits until the
                // append is done.
                mainUI.Dispatcher.Invoke(() => addMessage(responseData));
            }
        }
        catch (Exception) { }
        finally { client.Close(); }
    }

    public static void addMessage(string aMessage)
    {
        eventDisplay.Text += aMessage;
    }

}
