/*
 * Holds one shared clientSocket connection and the uid and token stamped into outgoing message
 * headers. Callers set an endpoint with SetNewConnect, or let connectLoginServer pick one, then
 * open it with ConnectServer. They poll pre_Decode to raise event_MessageArrivaled for received
 * messages, and SendMessage writes only while connected. Socket close notifications are forwarded
 * to event_Socket_Close, and Clear resets every field.
 */
using System;
using UnityEngine;
using System.Net.Sockets;
using ClientSocket;
public static class MessageManage
{


    public static int MessageUid;
    private static int MessageToken;

    private static int SendMessageCount;


    private static string Ip;
    private static int Port;
    private static int SocketKey;
    private static clientSocket Socket = null;
    public static event Event_Socket_Close event_Socket_Close;
    public static event Event_MessageArrivaled event_MessageArrivaled;
    /// <summary>
    /// A missing socket counts as disconnected, so callers can test this before touching Socket.
    /// </summary>
    public static bool IsConnected
    {
        get
        {
            if (Socket == null)
                return false;
            return Socket.Connected;
        }
    }

    public static void Clear()
    {
        // Closes the existing connection before dropping the reference, so it is shut down rather
        // than abandoned.
        if (Socket != null)
            CloseSocket();
        Socket = null;
        MessageUid= 0;
        MessageToken = 0;

        SendMessageCount =0;


        Ip = string.Empty;
        Port= 0;
        SocketKey = 0;
    }

    public static void SetNewConnect(string IP, int port, int Index)
    {
        Ip = IP;
        Port = port;
        SocketKey = Index;
    }

    public static void SetMessageUid(int Uid)
    {
        MessageUid = Uid;
    }

    public static void SetMessageToken(int Token)
    {
        MessageToken = Token;
    }



    /// <summary>
    /// A new socket is built from Ip, Port and SocketKey whenever not connected, so SetNewConnect
    /// must run first; the close and error handlers are attached to that socket after SockConnect.
    /// </summary>
    public static bool ConnectServer()
    {
        if (!IsConnected)
            Socket = new clientSocket(Ip, Port, SocketKey);
        if (Socket.Connected)
            return true;
        Socket.SockConnect();
        Socket.SocketClose += new clientSocket.CloseHandle(Socket_SocketClose);
        Socket.SocketError += new clientSocket.SocketErrorHandle(Socket_SocketError);
        return IsConnected;
    }

    private static void Socket_DataArrivaled2(clientSocket socket, string log)
    {
    }

    public static bool connectLoginServer(string[] LoginIP, string[] LoginIpBak, int LoginPort)
    {
        int i = 0;
        int len = LoginIP.Length;

        // Shuffles primary indices with len random swaps, each index taken as Random.Range(0, 100)
        // % len; with len 3 an index of 0 to 2 comes out.
        int[] rand = new int[len];
        for (int n = 0; n < len; n++)
            rand[n] = n;

        for (int n = 0; n < len; n++)
        {
            int a = UnityEngine.Random.Range(0, 100) % len;
            int b = UnityEngine.Random.Range(0, 100) % len;
            int temp = rand[a];
            rand[a] = rand[b];
            rand[b] = temp;
        }

        // i advances before ConnectServer, so an address that throws is still skipped and each one
        // is tried once.
        while (!IsConnected && i < len)
        {
            try
            {
                SetNewConnect(LoginIP[rand[i]], LoginPort, 1);
                i++;
                ConnectServer();
                if (IsConnected)
                    break;
            }
            catch (System.Exception)
            {
            }
        }
        // Backup addresses are tried in listed order, and only after every primary failed.
        if (!IsConnected)
        {
            i = 0;
            while (!IsConnected && i < LoginIpBak.Length)
            {
                try
                {
                    SetNewConnect(LoginIpBak[i], LoginPort, 1);
                    i++;
                    ConnectServer();
                    if (IsConnected)
                        break;
                }
                catch (System.Exception)
                {
                }
            }
        }
        return IsConnected;
    }

    private static void Socket_SocketClose(clientSocket socket)
    {
        if (event_Socket_Close != null)
        {
            // Subscribers always receive 0 here.
            event_Socket_Close(0);
        }
    }

    private static void Socket_SocketError(clientSocket socket, string Error)
    {
    }



    #region //public fun
    public static void pre_Decode()
    {
        int nNum = 0;

        if (Socket != null)
        {
            // Handles at most five messages per call and leaves the rest for later calls; it also
            // stops if a handler sets Socket to null.
            for (MessageDate msg = Socket.pre_Decode(); msg != null && Socket != null; msg = Socket.pre_Decode())
            {
                if (event_MessageArrivaled != null)
                {
                    event_MessageArrivaled(msg);
                }

                nNum++;
                if (nNum >= 5)
                    break;
            }
        }
    }

    public static void InitMessageHead(MessageDate Msg, ushort cmd, ushort scmd)
    {
        // Uses the current uid and token, so SetMessageUid and SetMessageToken must come before
        // building such messages.
        Msg.InitMessageHead(cmd, scmd, 1024, MessageUid, MessageToken);
    }

    public static int SendMessage(MessageDate msg)
    {
        // Returns -1 without sending when disconnected and 0 otherwise; only sent messages are
        // counted.
        if (!IsConnected)
            return -1;
        Socket.SendMessage(msg);
        SendMessageCount++;

        return 0;
    }

    public static void CloseSocket()
    {
        if (Socket != null)
            Socket.DisConnect();
    }

    public static string GetSendAndRevSize()
    {
        return " totalBytesWrite =" + Socket.StateObj.totalBytesWrite.ToString() +
        "  totalBytesRead =" + Socket.StateObj.totalBytesRead.ToString();
    }

    #endregion
}
