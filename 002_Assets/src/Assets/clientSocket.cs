/*
 * A TCP client that turns a byte stream into MessageDate messages for the caller's loop.
 * SockConnect connects with a blocking call and starts a background Receive thread. That thread
 * appends bytes to a buffer, cuts complete messages out with MessageDate.Cut and queues them under
 * the queue lock. The caller polls pre_Decode, which returns queued messages first and reports the
 * end only once the queue is empty: it raises SocketError if an error was recorded, then
 * DisConnect raises SocketClose. SendMessage sends synchronously, and on failure it only marks the
 * connection ended, so the error surfaces on a later pre_Decode.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace ClientSocket
{
    //TCP连接: 后台线程收包切成MessageDate排队, 主循环用pre_Decode取; 断开在主线程通知
    public class clientSocket
    {
        public delegate void CloseHandle(clientSocket socket);
        public delegate void SocketErrorHandle(clientSocket socket, string error);

        public class SocketState
        {
            public long totalBytesWrite;
            public long totalBytesRead;
        }

        public event CloseHandle SocketClose;
        public event SocketErrorHandle SocketError;
        public SocketState StateObj = new SocketState();

        private string Ip;
        private int Port;
        private Socket sock;
        private bool open;          //连着, 直到主线程取完消息并得知断开
        private bool ended;         //收包结束(对方断开或出错)
        private string error;
        private Queue<MessageDate> queue = new Queue<MessageDate>();

        public clientSocket(string ip, int port, int key)
        {
            Ip = ip;
            Port = port;
        }

        public bool Connected
        {
            get { return open; }
        }

        public void SockConnect()
        {
            try
            {
                sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                sock.Connect(Ip, Port);
            }
            catch (Exception e)
            {
                // On failure the socket is closed, open stays false and no thread starts;
                // SocketError is raised on the calling thread.
                if (sock != null) sock.Close();
                if (SocketError != null)
                    SocketError(this, e.Message);
                return;
            }
            open = true;
            Thread t = new Thread(Receive);
            t.IsBackground = true;
            t.Start();
        }

        private void Receive()
        {
            // Room for one header plus a 64 KiB body. len counts the bytes not yet cut into
            // messages, and each Receive appends at offset len.
            byte[] buf = new byte[MessageDate.HeadSize + 65536];
            int len = 0;
            string err = null;
            try
            {
                int n;
                // A return of 0 means the peer closed; the loop then ends with err still null.
                while ((n = sock.Receive(buf, len, buf.Length - len, SocketFlags.None)) > 0)
                {
                    len += n;
                    lock (queue)
                    {
                        StateObj.totalBytesRead += n;
                        for (MessageDate msg = MessageDate.Cut(buf, ref len); msg != null; msg = MessageDate.Cut(buf, ref len))
                            queue.Enqueue(msg);
                    }
                }
            }
            catch (Exception e)
            {
                err = e.Message;
            }
            // ended and error are written under the same lock pre_Decode reads them with, so the
            // caller sees both together.
            lock (queue)
            {
                ended = true;
                error = err;
            }
        }

        public MessageDate pre_Decode()
        {
            string err;
            lock (queue)
            {
                // Queued messages are handed out before the end is reported, so messages received
                // before the close are still delivered.
                if (queue.Count > 0)
                    return queue.Dequeue();
                // Returns null both while waiting for data and after DisConnect has already run.
                if (!open || !ended)
                    return null;
                err = error;
            }
            // SocketError is raised only for an end with an error; a clean close goes straight to
            // DisConnect.
            if (err != null && SocketError != null)
                SocketError(this, err);
            DisConnect();
            return null;
        }

        public void SendMessage(MessageDate msg)
        {
            byte[] b = msg.ToBytes();
            try
            {
                sock.Send(b);
                StateObj.totalBytesWrite += b.Length;
            }
            catch (Exception e)
            {
                // The socket is not closed here. Marking it ended lets pre_Decode, once the queue
                // is drained, report the error and disconnect on the caller's thread.
                lock (queue)
                {
                    ended = true;
                    error = e.Message;
                }
            }
        }

        public void DisConnect()
        {
            // Later calls return here, so SocketClose is raised once per connection.
            if (!open)
                return;
            open = false;
            lock (queue)
                queue.Clear();
            try
            {
                // Shutdown can throw on a socket that has already failed; the exception is ignored
                // so that Close and SocketClose still run.
                sock.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            sock.Close();
            if (SocketClose != null)
                SocketClose(this);
        }
    }
}
