/*
 * Client side of a duplex service reached over net.tcp or a named pipe. A constructor stores the
 * host and transport, and a worker thread builds the binding, the address and a channel factory
 * that has this object as the callback target. A second worker then subscribes and starts a
 * keep-alive timer. Messages pushed by the service arrive in OnEvent, which caches user and host
 * text and passes every message on to registered handlers. Open, send and subscribe failures reach
 * the same handlers as status messages rather than as exceptions.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Discovery;
using System.ServiceModel;
using System.ComponentModel;
using System.Windows;
using System.Management;
using System.Diagnostics;
using Pronounce;
using System.Threading;

public enum TransportKind { net_tcp, net_pipe, };

/// <summary>
/// Callbacks run on the service's own threads rather than being posted to a UI context.
/// </summary>
[CallbackBehavior(UseSynchronizationContext = false)]
internal sealed class FileEntry : IPronounceCallback
{
	private IPronounceSvc SvcProxy;
	private DuplexChannelFactory<IPronounceSvc> SvcFactory;
	private String SvcName;
	private TransportKind SvcType;

	public delegate void MessageHandler(object sender, string e);
	public delegate void TextHandler(String text);

	public string activeHost;
	public string hostMessage;
	public string userMessage;

	private Timer nopTimer;

	private event MessageHandler PronounceSvcReceiveEvent;

	/// <summary>
	/// Adds a handler without a lock: it combines the new handler with a snapshot of the event and
	/// stores the result only if no other thread changed the event in the meantime, retrying
	/// otherwise.
	/// </summary>
	public void AddMessageHandler(MessageHandler phandler)
	{
		MessageHandler eventHandler = this.PronounceSvcReceiveEvent;
		MessageHandler eventHandlerUpdate, comboEventHandler;
		do
		{
			eventHandlerUpdate = eventHandler;
			comboEventHandler = (MessageHandler)Delegate.Combine(eventHandlerUpdate, phandler);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref PronounceSvcReceiveEvent, comboEventHandler, eventHandlerUpdate);
		} while (eventHandler != eventHandlerUpdate);
	}

	/// <summary>
	/// Uses the same compare-and-swap loop; removing a handler that is not attached leaves the list
	/// unchanged.
	/// </summary>
	public void RemoveMessageHandler(MessageHandler phandler)
	{
		MessageHandler eventHandler = this.PronounceSvcReceiveEvent;
		MessageHandler eventHandlerUpdate, removeEventHandler;
		do
		{
			eventHandlerUpdate = eventHandler;
			removeEventHandler = eventHandlerUpdate - phandler;
			eventHandler = System.Threading.Interlocked.CompareExchange(ref PronounceSvcReceiveEvent, removeEventHandler, eventHandlerUpdate);
		} while (eventHandler != eventHandlerUpdate);
	}

	/// <summary>
	/// Connects over a named pipe to the host "pronouncecmd".
	/// </summary>
	public FileEntry()
	{
		ClientOpen("pronouncecmd", TransportKind.net_pipe);
	}

	public FileEntry(string hostName)
	{
		// With an empty name nothing is opened and SvcProxy stays null, so GetState reports
		// Created.
		if (hostName != String.Empty) ClientOpen(hostName, TransportKind.net_tcp);
	}

	public FileEntry(string hostName, TransportKind transport)
	{
		if (hostName == String.Empty) return;
		ClientOpen(hostName, transport);
	}

	#region Destructor
	~FileEntry()
	{ Shutdown(); }
	#endregion

	/// <summary>
	/// Unsubscribes only while the channel is opened. Errors during the unsubscribe or the
	/// one-second close are swallowed so that the factory is still aborted.
	/// </summary>
	public void Shutdown()
	{
		if (nopTimer != null) nopTimer.Dispose();

		if (SvcProxy != null && ((IContextChannel)SvcProxy).State == CommunicationState.Opened)
		{
			try
			{
				SvcProxy.UnsubscribeToEvents();
				((IContextChannel)SvcProxy).Close(new TimeSpan(0, 0, 1));
			}
			catch { }
		}
		// Releases the factory and any channel of it still open or faulted.
		if (SvcFactory != null) SvcFactory.Abort();
	}

	/// <summary>
	/// Returns at once; callers learn that opening failed only through the message event.
	/// </summary>
	private void ClientOpen(string hostName, TransportKind transport)	
	{
		SvcName = hostName;
		SvcType = transport;

		// Create the background worker thread
		BackgroundWorker bgWorker = new BackgroundWorker();
		bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);

		// Launch it
		bgWorker.RunWorkerAsync();
	}

	private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
	{
		try
		{
			OpenChannel(SvcName, SvcType);
		} catch (Exception)
		{
			// Mono's net.tcp CreateChannel connects at once, so an unreachable host fails here.
			PronounceSvcReceiveEvent?.Invoke(this, CommandHelper.FormatCommand(cmd.status, status.errchannelnotopen));
		}
	}

	/// <summary>
	/// The stopwatch logs how long each step takes.
	/// </summary>
	private void OpenChannel(string hostName, TransportKind transport)
	{
		Stopwatch watch = new Stopwatch();
		watch.Start();

		activeHost = hostName;

		Binding RemoteBinding;
		EndpointAddress RemoteAddress;

		switch (transport)
		{
			case TransportKind.net_tcp:
				RemoteBinding = new NetTcpBinding(SecurityMode.None);
				RemoteAddress = new EndpointAddress(new Uri("net.tcp://" + hostName + "/pronouncesvc/"), EndpointIdentity.CreateSpnIdentity("host/" + Environment.MachineName));
				break;
			case TransportKind.net_pipe:
				RemoteBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
				RemoteAddress = new EndpointAddress(new Uri("net.pipe://" + hostName + "/pronouncesvc/"), EndpointIdentity.CreateSpnIdentity("host/" + Environment.MachineName));
				break;
			default:
				Console.WriteLine("Unknown svc_type" + transport);
				return;
		}

		Console.WriteLine("Address created: " + watch.ElapsedMilliseconds);

		// Passing this as the callback instance makes the service's OnEvent calls arrive at this
		// object; the three-second timeout applies to every call on the proxy.
		SvcFactory = new DuplexChannelFactory<IPronounceSvc>(this, RemoteBinding, RemoteAddress);
		SvcProxy = SvcFactory.CreateChannel();
		((IContextChannel)SvcProxy).OperationTimeout = new TimeSpan(0, 0, 3);

		Console.WriteLine("Channel created: " + watch.ElapsedMilliseconds);

		BackgroundWorker bgw = new BackgroundWorker();
		bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
		bgw.RunWorkerAsync();

		Console.WriteLine("Thread ran: " + watch.ElapsedMilliseconds);
		watch.Stop();

	}

	/// <summary>
	/// Subscribing has to succeed before the timer starts. The timer then sends nop every 60 s, the
	/// first one after 60 s. On failure the channel is aborted and handlers receive status
	/// errchannelnotopen.
	/// </summary>
	private void bgw_DoWork(object sender, DoWorkEventArgs e)
	{
		try
		{
			SvcProxy.SubscribeToEvents();

			nopTimer = new Timer(new TimerCallback(nopTimer_Callback));
			nopTimer.Change(60000, 60000);

			Console.WriteLine("Channel opened: " + ((IContextChannel)SvcProxy).RemoteAddress);

		} catch(Exception ex)
		{
			Console.WriteLine("Failed to open suspected machine " + SvcName + ": " + ex.Message);
			((IContextChannel)SvcProxy).Abort();
			PronounceSvcReceiveEvent?.Invoke(this, CommandHelper.FormatCommand(cmd.status, status.errchannelnotopen));
		}
	}

	private void nopTimer_Callback(Object stateInfo)
	{
		SendRequestAsync(CommandHelper.FormatCommand(cmd.nop, String.Empty));
	}

	/// <summary>
	/// The contract makes this call one-way. user and host arguments are cached in fields, and
	/// every message is forwarded unchanged to handlers on a worker thread, so slow handlers do not
	/// hold up the service's thread.
	/// </summary>
	public void OnEvent(string args)
	{
		Console.WriteLine("Event received: " + args);
		cmd command = CommandHelper.ParseCommand(args);
		string argument = CommandHelper.ParseArguments(args);

		switch (command)
		{
			case cmd.user:
				userMessage = argument;
				break;
			case cmd.host:
				hostMessage = argument;
				break;
		}

		BackgroundWorker bgw = new BackgroundWorker();
		bgw.DoWork += new DoWorkEventHandler(bgwEvent_DoWork);
		bgw.RunWorkerAsync(args);
	}

	private void bgwEvent_DoWork(object sender, DoWorkEventArgs e)
	{
		PronounceSvcReceiveEvent?.Invoke(this, e.Argument.ToString());  
	}

	#region Public methods
	/// <summary>
	/// Works as fire-and-forget: the reply from ProcessRequest is discarded, and the outcome
	/// reaches callers only as a status message when the send fails.
	/// </summary>
	public void SendRequestAsync(string args)
	{
		BackgroundWorker bgw = new BackgroundWorker();
		bgw.DoWork += new DoWorkEventHandler(bgw_asyncSendMessage);
		bgw.RunWorkerAsync(args);
	}

	private void bgw_asyncSendMessage(object sender, DoWorkEventArgs e)
	{
		String message = e.Argument.ToString();
		try
		{
			// A channel that is not opened gives errchannelnotopen. Any exception, including a
			// timeout or a proxy that is still null, gives errsendfailed.
			if (((IContextChannel)SvcProxy).State == CommunicationState.Opened)
			{
				SvcProxy.ProcessRequest(message);
				return;
			}
		}
		catch (Exception)
		{
			PronounceSvcReceiveEvent?.Invoke(this, CommandHelper.FormatCommand(cmd.status, status.errsendfailed));
			return;
		}
		PronounceSvcReceiveEvent?.Invoke(this, CommandHelper.FormatCommand(cmd.status, status.errchannelnotopen));
	}

	public CommunicationState GetState()
	{
		// No channel yet (still opening, or no name given) counts as not opened.
		return SvcProxy == null ? CommunicationState.Created : ((IContextChannel)SvcProxy).State;
	}

	public string GetServerAddress()
	{
		return SvcName;
	}

	/// <summary>
	/// Changes only the stored name: an open channel stays connected to the earlier host.
	/// </summary>
	public void SetServerAddress(string name)
	{
		SvcName = name;
	}
	#endregion
}
