// Stands in for the game's servers: starts the login server and the game server on 127.0.0.1.
using System;
using System.Threading;

static class Program
{
    static void Main()
    {
        Conn.Listen(GameConn.Port, s => new GameConn(s));
        Conn.Listen(LoginConn.Port, s => new LoginConn(s));
        Console.WriteLine("login server 127.0.0.1:" + LoginConn.Port + ", game server 127.0.0.1:" + GameConn.Port);
        Thread.Sleep(Timeout.Infinite);
    }
}
