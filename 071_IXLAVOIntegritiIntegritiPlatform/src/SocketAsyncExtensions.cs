/*
 * Adapts the SocketAsyncEventArgs send and receive pattern to Tasks that yield the number of bytes
 * transferred. Each method selects a window of the buffer already attached to args, attaches a
 * one-shot Completed handler, starts the operation and completes a TaskCompletionSource from that
 * handler. Socket errors surface as an InvalidOperationException carrying the SocketError name.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public static class SocketAsyncExtensions
    {
        public static Task<int> SendBytesAsync(this Socket socket, SocketAsyncEventArgs args, int offset, int count)
        {
            args.SetBuffer(offset, count);
            // Continuations run asynchronously, so awaiting code does not execute inline on the
            // thread that raises Completed.
            var tcs = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
            EventHandler<SocketAsyncEventArgs> handler = null;
            handler = (_, a) =>
            {
                // The handler removes itself so the same args can be passed to a later call
                // without handlers piling up.
                args.Completed -= handler;
                if (args.SocketError != SocketError.Success)
                {
                    tcs.SetException(new InvalidOperationException(args.SocketError.ToString()));
                }
                else
                {
                    tcs.SetResult(args.BytesTransferred);
                }
            };
            args.Completed += handler;
            // A false return means the send finished synchronously and Completed will not be
            // raised, so the handler is called directly to complete the task.
            if (!socket.SendAsync(args))
            {
                handler(socket, args);
            }
            return tcs.Task;
        }

        public static Task<int> ReceiveBytesAsync(this Socket socket, SocketAsyncEventArgs args, int offset, int count)
        {
            args.SetBuffer(offset, count);
            var tcs = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
            EventHandler<SocketAsyncEventArgs> handler = null;
            handler = (_, a) =>
            {
                args.Completed -= handler;
                if (args.SocketError != SocketError.Success)
                {
                    tcs.SetException(new InvalidOperationException( args.SocketError.ToString()));
                }
                else
                {
                    tcs.SetResult(args.BytesTransferred);
                }
            };
            args.Completed += handler;
            // Uses the same synchronous-completion path as the send; a successful result of 0
            // means the peer closed the connection.
            if (!socket.ReceiveAsync(args))
            {
                handler(socket, args);
            }
            return tcs.Task;
        }
    }
}
