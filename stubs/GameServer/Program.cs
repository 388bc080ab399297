// Stands in for the game's servers: starts the login server and the game server on 127.0.0.1.
using System;
using System.Threading;

public static class Program
{
    static bool started;

    // also called by the tests, which run the servers in their own process
    public static void Start()
    {
        if (started) return;
        started = true;
        Conn.Listen(GameConn.Port, s => new GameConn(s));
        Conn.Listen(LoginConn.Port, s => new LoginConn(s));
        Web.Start();
    }

    static void Main()
    {
        Start();
        Console.WriteLine("login server 127.0.0.1:" + LoginConn.Port + ", game server 127.0.0.1:" + GameConn.Port);
        Thread.Sleep(Timeout.Infinite);
    }
}
