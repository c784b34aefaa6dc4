// Stand-in for the service that the program talks to, which can't be had here. To the command
// "1" on 127.0.0.1:31285 it answers with its own version; each line typed on its standard input
// goes to every client on the event port, 127.0.0.1:31286. When its input ends, it closes the
// event connections and ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class Program
{
    static List<TcpClient> eventClients = new List<TcpClient>();

    public static void Main()
    {
        TcpListener commandListener = new TcpListener(IPAddress.Loopback, 31285);
        TcpListener eventListener = new TcpListener(IPAddress.Loopback, 31286);
        commandListener.Start();
        eventListener.Start();
        startThread(() => acceptCommands(commandListener));
        startThread(() => acceptEvents(eventListener));
        String line;
        while ((line = Console.ReadLine()) != null)
            sendEvent(line + "\n");
        lock (eventClients)
            foreach (TcpClient client in eventClients)
                client.Close();
    }

    static void startThread(ThreadStart start)
    {
        new Thread(start) { IsBackground = true }.Start();
    }

    static void acceptCommands(TcpListener listener)
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            startThread(() => answerCommands(client));
        }
    }

    static void answerCommands(TcpClient client)
    {
        NetworkStream stream = client.GetStream();
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        Byte[] version = Encoding.ASCII.GetBytes(typeof(Program).Assembly.GetName().Version + "\n");
        try
        {
            String line;
            while ((line = reader.ReadLine()) != null)
                if (line == "1")
                    stream.Write(version, 0, version.Length);
        }
        catch (IOException) { }
        client.Close();
    }

    static void acceptEvents(TcpListener listener)
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            lock (eventClients)
                eventClients.Add(client);
        }
    }

    // A client that has gone away fails the write and is dropped.
    static void sendEvent(String line)
    {
        Byte[] data = Encoding.ASCII.GetBytes(line);
        lock (eventClients)
            eventClients.RemoveAll(client =>
            {
                try { client.GetStream().Write(data, 0, data.Length); return false; }
                catch (Exception) { client.Close(); return true; }
            });
    }
}
