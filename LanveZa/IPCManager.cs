using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Principal;
using System.Threading;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;

namespace LanveZa
{
    class IPCManager
    {
		static IChannel channel;
		static Mutex mutex;

		public static void LaunchAsEach<T>(string channelName, string dataName, Action<T> server, Action<T> client) where T : MarshalByRefObject, new()
        {
			// The mutex name includes the user, so each user session gets its own server; the
			// first process to own it becomes the server.
			mutex = new Mutex(false, channelName + dataName + Environment.UserName);
            try
            {
				IpcServerChannel serverChannel = null;
                if (mutex.WaitOne(0, false))
                {
					// Mono grants a named mutex to every process, so a channel name that is
					// already taken tells that a server runs.
					try { serverChannel = new IpcServerChannel(channelName + Environment.UserName); }
					catch (TargetInvocationException) { }
				}
                if (serverChannel != null)
                {
					channel = serverChannel;
					// IPC channels are securable on .NET Framework, not on Mono.
					ChannelServices.RegisterChannel(channel, channel is ISecurableChannel);
					// Marshal alone publishes t at dataName.
					T t = new T();
					RemotingServices.Marshal(t, dataName, typeof(T));
					// server runs while the channel stays registered, so it must block for as long
					// as requests should be accepted.
					server(t);
					ChannelServices.UnregisterChannel(channel);
					// Released before Dispose, so the next start finds the mutex free, not abandoned.
					mutex.ReleaseMutex();
				}
                else
                {
					string uri = string.Format("ipc://{0}/{1}", channelName + Environment.UserName, dataName);
					channel = new IpcClientChannel();
					ChannelServices.RegisterChannel(channel, channel is ISecurableChannel);
                    // After registering the client type, new T() creates a proxy to the server's
                    // singleton rather than a local object.
                    RemotingConfiguration.RegisterWellKnownClientType(typeof(T), uri);
					T t = new T();
					client(t);
					ChannelServices.UnregisterChannel(channel);
				}
            }
            finally
            {
                mutex.Dispose();
            }
        }
    }
}
