/*
 * Holds one TCP connection to a local port in a shared static stream and uses it for request and
 * reply exchanges. initCommandWriter must run before sendMessage.
 */
using System;
using System.Net.Sockets;
using System.Text;

public static class commandWriter
{
    public static NetworkStream commandStream = null;

    public static void initCommandWriter()
    {
        TcpClient client = new TcpClient("127.0.0.1", 31285 );
        // Turns off Nagle batching so that short commands are sent at once.
        client.NoDelay = true;
        commandStream = client.GetStream();
    }


    public static string sendMessage(string message)
    {
        Byte[] data = System.Text.Encoding.ASCII.GetBytes(message);
        commandStream.Write(data, 0, data.Length);
        data = new Byte[256];
        // One Read returns at most 256 bytes and may return only part of a reply.
        Int32 bytes = commandStream.Read(data, 0, data.Length);
        return System.Text.Encoding.ASCII.GetString(data, 0, bytes);
    }
}
