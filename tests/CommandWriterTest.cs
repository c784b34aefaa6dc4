using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class CommandWriterTest
{
    /// <summary>
    /// The version job as MainWindow runs it: a listener of the test's own plays the service.
    /// </summary>
    [Fact]
    public async Task SendMessageReturnsTheServiceAnswer()
    {
        TcpListener service = new TcpListener(IPAddress.Loopback, 31285);
        service.Start();
        try
        {
            Task<string> received = Task.Run(() =>
            {
                NetworkStream stream = service.AcceptTcpClient().GetStream();
                Byte[] data = new Byte[2];
                // Blocks until both bytes of "1\n" arrive, so the answer is written only after the
                // command.
                stream.ReadExactly(data);
                stream.Write(Encoding.ASCII.GetBytes("2.5\n"));
                return Encoding.ASCII.GetString(data);
            });
            commandWriter.initCommandWriter();
            Assert.Equal("2.5\n", commandWriter.sendMessage("1\n"));
            Assert.Equal("1\n", await received);
        }
        finally
        {
            // Frees port 31285 even when an assertion fails.
            service.Stop();
        }
    }
}
