// Stands in for the game servers' client connections: frames messages with the game's own MessageDate.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

abstract class Conn
{
    public static readonly object Sync = new object();   // 所有消息都在这把锁里处理, 状态不用再加锁
    protected readonly Socket Sock;

    protected Conn(Socket sock)
    {
        Sock = sock;
    }

    public static void Listen(int port, Func<Socket, Conn> make)
    {
        Socket l = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        l.Bind(new IPEndPoint(IPAddress.Loopback, port));
        l.Listen(16);
        new Thread(() => { while (true) new Thread(make(l.Accept()).Run) { IsBackground = true }.Start(); }) { IsBackground = true }.Start();
    }

    void Run()
    {
        byte[] buf = new byte[MessageDate.HeadSize + 65536];
        int len = 0, n;
        try
        {
            while ((n = Sock.Receive(buf, len, buf.Length - len, SocketFlags.None)) > 0)
            {
                len += n;
                for (MessageDate m; (m = MessageDate.Cut(buf, ref len)) != null; )
                    lock (Sync) Handle(m);
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
        lock (Sync) Closed();
        Sock.Close();
    }

    protected abstract void Handle(MessageDate m);

    protected virtual void Closed() { }

    protected static MessageDate NewMsg(ushort cmd, ushort scmd, int size = 1024)
    {
        MessageDate m = new MessageDate();
        m.InitMessageHead(cmd, scmd, size, 0, 0);
        return m;
    }

    public void Send(MessageDate m)
    {
        try { Sock.Send(m.ToBytes()); }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    // 发完已发的消息再断开: 对方读完后收到结束
    public void Close()
    {
        try { Sock.Shutdown(SocketShutdown.Send); }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }
}
